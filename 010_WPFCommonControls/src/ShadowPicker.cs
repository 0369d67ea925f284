/*
 * Shows a three-by-three grid of toggle buttons from the control template and keeps at most one of
 * them checked, mirroring the choice in the Direction and HasShadow dependency properties.
 * OnApplyTemplate maps each found template part to a Direction and hooks every button, after which
 * property changes and button clicks drive each other: setting Direction or HasShadow checks or
 * clears buttons, and checking or unchecking a button writes Direction and HasShadow back. Every
 * user-visible toggle raises the bubbling DirectionButtonToggled event. An optional
 * AutomationNameProvider delegate supplies each button's accessible name from its direction and
 * checked state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using NeverTranslateNS;

namespace WPFCommonControls
{
    /// <summary>
    /// A control consisting of 3 stacked rows of three toggle buttons.
    /// </summary>
    [TemplatePart(Name = "PART_TopLeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_TopToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_TopRightToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_LeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_CenterToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_RightToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomLeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomRightToggleButton", Type = typeof(ToggleButton))]
    public class ShadowPicker : Control
    {
        /// <summary>
        /// Null until OnApplyTemplate runs, so every method that touches buttons must tolerate
        /// that; afterwards it holds only the template parts that were actually found, which may be
        /// fewer than nine.
        /// </summary>
        private Dictionary<Direction, ToggleButton> _toggleButtonDictionary;

        public static readonly DependencyProperty CenterToggleEnabledProperty = DependencyProperty.Register(
            nameof(CenterToggleEnabled), typeof(bool), typeof(ShadowPicker), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to Top, so with HasShadow also defaulting to true the Top button ends up
        /// checked once the template is applied. The coerce callback is used only for its side
        /// effect of checking the matching button and never alters the value.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register(
                nameof(Direction), typeof(Direction), typeof(ShadowPicker),
                new PropertyMetadata(Direction.Top, OnDirectionChanged, CoerceDirectionChanged));

        /// <summary>
        /// Defaults to true; every change runs OnHasShadowChanged, which checks the Direction
        /// button when true and clears all buttons when false.
        /// </summary>
        public static readonly DependencyProperty HasShadowProperty = DependencyProperty.Register(
            nameof(HasShadow), typeof(bool), typeof(ShadowPicker), new PropertyMetadata(true, OnHasShadowChanged));

        public bool CenterToggleEnabled
        {
            get { return (bool) GetValue(CenterToggleEnabledProperty); }
            set { SetValue(CenterToggleEnabledProperty, value); }
        }

        public Direction Direction
        {
            get { return (Direction) GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        private static void OnDirectionChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs while a new Direction is being set, so the matching button is checked before the
        /// value is stored. That check fires DirectionToggleButton_Checked, which assigns the same
        /// Direction again from inside this callback.
        /// </summary>
        private static object CoerceDirectionChanged(DependencyObject d, object value)
        {
            var picker = (ShadowPicker) d;
            picker.CheckToggleInDirection((Direction) value);
            return value;
        }
        
        private void CheckToggleInDirection(Direction direction)
        {
            // Before the template is applied, or while HasShadow is false, Direction is stored
            // without touching any button; UpdateTogglesToMatchProperties checks the right button
            // later.
            if (_toggleButtonDictionary == null || !HasShadow) return;
            _toggleButtonDictionary.TryGetValue(direction, out var buttonToCheck);
            // A direction whose template part was missing has no entry, so TryGetValue leaves the
            // button null and nothing is checked.
            if (buttonToCheck == null) return;
            // If the button is already checked this changes nothing and no Checked event is
            // raised; otherwise it runs DirectionToggleButton_Checked, which clears the other
            // buttons and raises DirectionButtonToggled.
            buttonToCheck.IsChecked = true;
        }

        public bool HasShadow
        {
            get { return (bool) GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        /// <summary>
        /// Defaults to true; when false, the Unchecked handler restores a check whenever the user
        /// unchecks the last checked button.
        /// </summary>
        public static readonly DependencyProperty CanUncheckProperty = DependencyProperty.Register(
            nameof(CanUncheck), typeof(bool), typeof(ShadowPicker), new PropertyMetadata(true));

        public bool CanUncheck
        {
            get => (bool) GetValue(CanUncheckProperty);
            set => SetValue(CanUncheckProperty, value);
        }

        private static void OnHasShadowChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ShadowPicker) sender;
            picker.UpdateTogglesToMatchProperties();
        }
        
        /// <summary>
        /// Brings the buttons in line with HasShadow and Direction, and is called both after the
        /// template is applied and on every HasShadow change.
        /// </summary>
        private void UpdateTogglesToMatchProperties()
        {
            if (HasShadow)
            {
                CheckToggleInDirection(Direction);
            }
            else
            {
                // Each button that was checked raises Unchecked here, and its handler recomputes
                // HasShadow, which is already false at that point. If CanUncheck is false, that
                // handler sets HasShadow back to true.
                _toggleButtonDictionary?.Values.ToList().ForEach(button => button.IsChecked = false);
            }
        }

        /// <summary>
        /// Raised from both the Checked and Unchecked handlers, so moving the check from one button
        /// to another raises it twice: first for the old button's uncheck, then for the new
        /// button's check.
        /// </summary>
        public static readonly RoutedEvent DirectionButtonToggledEvent = EventManager.RegisterRoutedEvent(
            nameof(DirectionButtonToggled), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ShadowPicker));

        public event RoutedEventHandler DirectionButtonToggled
        {
            add => AddHandler(DirectionButtonToggledEvent, value);
            remove => RemoveHandler(DirectionButtonToggledEvent, value);
        }

        public static readonly DependencyProperty ShouldShowCheckProperty =
            DependencyProperty.Register(nameof(ShouldShowCheck), typeof(bool), typeof(ShadowPicker),
                new PropertyMetadata(false));

        public bool ShouldShowCheck
        {
            get => (bool) GetValue(ShouldShowCheckProperty);
            set => SetValue(ShouldShowCheckProperty, value);
        }

        /// <summary>
        /// The default brush is created once at registration, so every ShadowPicker that does not
        /// set CheckBrush shares that one instance; the same holds for CheckedBoxBrush below.
        /// </summary>
        public static readonly DependencyProperty CheckBrushProperty =
            DependencyProperty.Register(nameof(CheckBrush), typeof(Brush), typeof(ShadowPicker),
                new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public Brush CheckBrush
        {
            get => (Brush) GetValue(CheckBrushProperty);
            set => SetValue(CheckBrushProperty, value);
        }

        public static readonly DependencyProperty CheckedBoxBrushProperty =
            DependencyProperty.Register(nameof(CheckedBoxBrush), typeof(Brush), typeof(ShadowPicker),
                new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public Brush CheckedBoxBrush
        {
            get => (Brush) GetValue(CheckedBoxBrushProperty);
            set => SetValue(CheckedBoxBrushProperty, value);
        }

        public static readonly DependencyProperty AutomationNameProviderProperty = 
            DependencyProperty.Register(nameof(AutomationNameProvider), typeof(Func<Direction, bool, string>),
                typeof(ShadowPicker), new PropertyMetadata(null, OnAutomationNameProviderChanged));

        private static void OnAutomationNameProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ShadowPicker) d;
            picker.UpdateToggleButtonAutomationNames();
        }

        /// <summary>
        /// Called when the provider changes, after the template is applied, and after each toggle
        /// handler, so the names track the checked state; it does nothing until both a provider and
        /// the buttons exist.
        /// </summary>
        private void UpdateToggleButtonAutomationNames()
        {
            if (AutomationNameProvider == null || _toggleButtonDictionary == null) return;
            foreach (var kvp in _toggleButtonDictionary)
            {
                // An indeterminate (null) IsChecked is passed to the provider as false.
                AutomationProperties.SetName(kvp.Value, AutomationNameProvider(kvp.Key, kvp.Value.IsChecked.GetValueOrDefault()));
            }
        }

        /// <summary>
        /// Used in Xaml to generate automation names for each toggle button.
        /// </summary>
        public Func<Direction,bool,string> AutomationNameProvider
        {
            get => (Func<Direction,bool,string>) GetValue(AutomationNameProviderProperty);
            set => SetValue(AutomationNameProviderProperty, value);
        }

        static ShadowPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShadowPicker), new FrameworkPropertyMetadata(typeof(ShadowPicker)));
        }
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Builds a full nine-entry map first; GetTemplateChild combined with the as cast gives
            // null for a part that is absent or not a ToggleButton.
            _toggleButtonDictionary = new Dictionary<Direction, ToggleButton>
            {
                {Direction.TopLeft, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_TopLeftToggleButton")) as ToggleButton},
                {Direction.Top,     GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_TopToggleButton")) as ToggleButton},
                {Direction.TopRight, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_TopRightToggleButton")) as ToggleButton},
                {Direction.Left, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_LeftToggleButton")) as ToggleButton},
                {Direction.Center, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_CenterToggleButton")) as ToggleButton},
                {Direction.Right, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_RightToggleButton")) as ToggleButton},
                {Direction.BottomLeft, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_BottomLeftToggleButton")) as ToggleButton},
                {Direction.Bottom, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_BottomToggleButton")) as ToggleButton},
                {Direction.BottomRight, GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_BottomRightToggleButton")) as ToggleButton}
            };
            // Filter out any null values to prevent crashes if some buttons weren't found
            _toggleButtonDictionary = _toggleButtonDictionary
                .Where(pair => pair.Value != null)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            
            // Handlers are attached before the sync below, so the initial check made by
            // UpdateTogglesToMatchProperties runs DirectionToggleButton_Checked and raises
            // DirectionButtonToggled.
            _toggleButtonDictionary.Values.ToList().ForEach(x =>
            {
                x.Checked += DirectionToggleButton_Checked;
                x.Unchecked += DirectionToggleButton_Unchecked;
            });
            UpdateTogglesToMatchProperties();
            UpdateToggleButtonAutomationNames();
        }

        /// <summary>
        /// Handles any button becoming checked, whether by a click or by CheckToggleInDirection,
        /// and enforces the single-selection rule.
        /// </summary>
        private void DirectionToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            var checkedToggle = (ToggleButton) sender;
            // Clearing the other buttons first fires their Unchecked handlers; at that point this
            // button is already checked, so those handlers compute HasShadow as true.
            ClearAllTogglesBut(checkedToggle);
            // The sender is always one of the dictionary's buttons, because only those have this
            // handler attached, so the lookup finds its key. Setting Direction re-enters the
            // coerce callback, which finds this button already checked.
            Direction = _toggleButtonDictionary.FirstOrDefault(pair => Equals(pair.Value, checkedToggle)).Key;
            HasShadow = AnyTogglesChecked();
            UpdateToggleButtonAutomationNames();
            RaiseEvent(new RoutedEventArgs(DirectionButtonToggledEvent));
        }

        /// <summary>
        /// Handles any button becoming unchecked, by a click, by ClearAllTogglesBut or by clearing
        /// all buttons when HasShadow turns false.
        /// </summary>
        private void DirectionToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            HasShadow =  AnyTogglesChecked();
            // Example: CanUncheck is false, Direction is Left and the user clicks the checked Left
            // button. HasShadow becomes false and every button is cleared. Setting it back to true
            // then re-checks Left through CheckToggleInDirection, and that Checked handler updates
            // the names and raises the event, which is why this branch returns early.
            if (!HasShadow && !CanUncheck) {
                // Force re-checking the toggle
                HasShadow = true;
                return;
            }
            UpdateToggleButtonAutomationNames();
            RaiseEvent(new RoutedEventArgs(DirectionButtonToggledEvent));
        }

        private void ClearAllTogglesBut(ToggleButton toggle)
        {
            _toggleButtonDictionary.Values.Where(x => !Equals(x, toggle)).ToList().ForEach(c => c.IsChecked = false);
        }

        /// <summary>
        /// True when at least one button has IsChecked equal to true; null counts as unchecked.
        /// </summary>
        private bool AnyTogglesChecked()
        {
            return _toggleButtonDictionary.Values.Any(x => x.IsChecked.GetValueOrDefault());
        }
    }
}
