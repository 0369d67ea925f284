/*
 * Presents four toggle buttons from the control template as the corners of a box and keeps them in
 * two-way sync with four boolean dependency properties. OnApplyTemplate collects whichever corner
 * parts the template supplies, pushes the current property values into them, and only then
 * subscribes to their Checked and Unchecked events. A toggle change copies all four toggle states
 * back into the properties and raises the bubbling CornerButtonToggled event. A property change
 * from code or binding copies all four values out to the toggles. The brush and check properties
 * carry no logic in this class; they only store values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Linq;

namespace WPFCommonControls
{
    /// <summary>
    /// The four corner parts are looked up by name when the template is applied, and any of them
    /// may be absent from a given template.
    /// </summary>
    [TemplatePart(Name = "PART_TopLeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_TopRightToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomLeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomRightToggleButton", Type = typeof(ToggleButton))]
    public class CornerPicker : Control
    {
        /// <summary>
        /// Maps each corner to its toggle button. It stays null until the template is applied, and
        /// after filtering it holds only the parts that were found.
        /// </summary>
        Dictionary<Direction, ToggleButton> _toggleButtonDictionary;

        static CornerPicker()
        {
            // Points the default style key at this type, so the style registered for CornerPicker
            // in the theme supplies the template and its named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CornerPicker), new FrameworkPropertyMetadata(typeof(CornerPicker)));
        }

        /// <summary>
        /// The order matters here. The toggles are set from the properties before the handlers are
        /// attached, so this initial sync never raises CornerButtonToggled.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _toggleButtonDictionary = new Dictionary<Direction, ToggleButton>()
            {
                [Direction.TopLeft] = GetTemplateChild("PART_TopLeftToggleButton") as ToggleButton,
                [Direction.TopRight] = GetTemplateChild("PART_TopRightToggleButton") as ToggleButton,
                [Direction.BottomLeft] = GetTemplateChild("PART_BottomLeftToggleButton") as ToggleButton,
                [Direction.BottomRight] = GetTemplateChild("PART_BottomRightToggleButton") as ToggleButton
            };
            // The as casts yield null for a part that is missing or is not a ToggleButton, so
            // those entries are dropped rather than kept as null values.
            _toggleButtonDictionary = _toggleButtonDictionary.Where(pair => pair.Value != null).ToDictionary(pair => pair.Key, pair => pair.Value);

            UpdateTogglesToMatchProperties();
            _toggleButtonDictionary.Values.ToList().ForEach(x =>
            {
                x.Checked += DirectionToggleButton_Checked;
                x.Unchecked += DirectionToggleButton_Unchecked;
            });
        }

        /// <summary>
        /// Copies every toggle into the properties, not just the sender. The event then fires after
        /// the properties are already current, so a listener can read all four corners directly.
        /// </summary>
        private void DirectionToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            UpdatePropertiesToMatchToggles();
            RaiseEvent(new RoutedEventArgs(CornerButtonToggledEvent));
        }

        /// <summary>
        /// Unchecking follows the same path and raises the same event, so one handler sees changes
        /// in both directions.
        /// </summary>
        private void DirectionToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdatePropertiesToMatchToggles();
            RaiseEvent(new RoutedEventArgs(CornerButtonToggledEvent));
        }

        #region TopLeftRadiusProperty
        public bool TopLeftCorner
        {
            get { return (bool)GetValue(TopLeftCornerProperty); }
            set { SetValue(TopLeftCornerProperty, value); }
        }

        /// <summary>
        /// The default of true means every corner starts switched on. The shared OnCornerChanged
        /// callback pushes any later value out to the toggles.
        /// </summary>
        public static readonly DependencyProperty TopLeftCornerProperty =
            DependencyProperty.Register("TopLeftCorner", typeof(bool), typeof(CornerPicker), new PropertyMetadata(true, OnCornerChanged));
        #endregion TopLeftRadiusProperty

        #region TopRightRadiusProperty
        public bool TopRightCorner
        {
            get { return (bool)GetValue(TopRightCornerProperty); }
            set { SetValue(TopRightCornerProperty, value); }
        }

        public static readonly DependencyProperty TopRightCornerProperty =
            DependencyProperty.Register("TopRightCorner", typeof(bool), typeof(CornerPicker), new PropertyMetadata(true, OnCornerChanged));
        #endregion TopRightRadiusProperty

        #region BottomLeftRadiusProperty
        public bool BottomLeftCorner
        {
            get { return (bool)GetValue(BottomLeftCornerProperty); }
            set { SetValue(BottomLeftCornerProperty, value); }
        }

        public static readonly DependencyProperty BottomLeftCornerProperty =
            DependencyProperty.Register("BottomLeftCorner", typeof(bool), typeof(CornerPicker), new PropertyMetadata(true, OnCornerChanged));
        #endregion BottomLeftRadiusProperty

        #region BottomRightRadiusProperty
        public bool BottomRightCorner
        {
            get { return (bool)GetValue(BottomRightCornerProperty); }
            set { SetValue(BottomRightCornerProperty, value); }
        }

        public static readonly DependencyProperty BottomRightCornerProperty =
            DependencyProperty.Register("BottomRightCorner", typeof(bool), typeof(CornerPicker), new PropertyMetadata(true, OnCornerChanged));
        #endregion BottomRightRadiusProperty

        #region CornerButtonToggledEvent

        /// <summary>
        /// Bubbles so that an ancestor can handle it. It carries no data, and listeners read the
        /// four corner properties instead.
        /// </summary>
        public static readonly RoutedEvent CornerButtonToggledEvent =
            EventManager.RegisterRoutedEvent("CornerButtonToggled", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CornerPicker));
        public event RoutedEventHandler CornerButtonToggled
        {
            add { AddHandler(CornerButtonToggledEvent, value); }
            remove { RemoveHandler(CornerButtonToggledEvent, value); }
        }

        #endregion CornerButtonToggledEvent

        #region ShouldShowCheckProperty

        /// <summary>
        /// Has no callback and is not read by this class's code.
        /// </summary>
        public static readonly DependencyProperty ShouldShowCheckProperty =
            DependencyProperty.Register("ShouldShowCheck", typeof(bool), typeof(CornerPicker), new PropertyMetadata(false));

        public bool ShouldShowCheck
        {
            get { return (bool)GetValue(ShouldShowCheckProperty); }
            set { SetValue(ShouldShowCheckProperty, value); }
        }

        #endregion ShouldShowCheckProperty

        #region CheckBrushProperty

        /// <summary>
        /// This default brush is a single instance held in the metadata, so every CornerPicker
        /// shares it until CheckBrush is set.
        /// </summary>
        public static readonly DependencyProperty CheckBrushProperty =
            DependencyProperty.Register("CheckBrush", typeof(Brush), typeof(CornerPicker), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public Brush CheckBrush
        {
            get { return (Brush)GetValue(CheckBrushProperty); }
            set { SetValue(CheckBrushProperty, value); }
        }

        #endregion CheckBrushProperty

        #region CheckedBoxBrushProperty

        public static readonly DependencyProperty CheckedBoxBrushProperty =
            DependencyProperty.Register("CheckedBoxBrush", typeof(Brush), typeof(CornerPicker), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public Brush CheckedBoxBrush
        {
            get { return (Brush)GetValue(CheckedBoxBrushProperty); }
            set { SetValue(CheckedBoxBrushProperty, value); }
        }

        #endregion CheckedBoxBrushProperty

        #region PrivateMethods

        /// <summary>
        /// Serves all four corner properties. It rewrites all four toggles, whichever one changed.
        /// </summary>
        private static void OnCornerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CornerPicker cornerPicker = (CornerPicker)sender;
            cornerPicker.UpdateTogglesToMatchProperties();
        }

        /// <summary>
        /// A null IsChecked, the indeterminate state, is stored as false. Each assignment triggers
        /// OnCornerChanged, which writes the properties back to the toggles. Only the toggle just
        /// clicked differed, and it already holds its new value, so the write-back changes nothing
        /// and raises no further Checked event.
        /// </summary>
        private void UpdatePropertiesToMatchToggles()
        {
            TopLeftCorner = GetToggleValue(Direction.TopLeft, TopLeftCorner);
            TopRightCorner = GetToggleValue(Direction.TopRight, TopRightCorner);
            BottomLeftCorner = GetToggleValue(Direction.BottomLeft, BottomLeftCorner);
            BottomRightCorner = GetToggleValue(Direction.BottomRight, BottomRightCorner);
        }

        /// <summary>
        /// The null check covers properties that are set, for example from XAML or a binding,
        /// before any template is applied. OnApplyTemplate performs the sync later.
        /// </summary>
        private void UpdateTogglesToMatchProperties()
        {
            if (_toggleButtonDictionary == null)
            { return; }

            SetToggleValue(Direction.TopLeft, TopLeftCorner);
            SetToggleValue(Direction.TopRight, TopRightCorner);
            SetToggleValue(Direction.BottomLeft, BottomLeftCorner);
            SetToggleValue(Direction.BottomRight, BottomRightCorner);
        }

        private bool GetToggleValue(Direction direction, bool current)
        {
            ToggleButton toggleButton;
            return _toggleButtonDictionary.TryGetValue(direction, out toggleButton) ? toggleButton.IsChecked.GetValueOrDefault() : current;
        }

        private void SetToggleValue(Direction direction, bool value)
        {
            ToggleButton toggleButton;
            if (_toggleButtonDictionary.TryGetValue(direction, out toggleButton))
            { toggleButton.IsChecked = value; }
        }
        #endregion PrivateMethods
    }
}
