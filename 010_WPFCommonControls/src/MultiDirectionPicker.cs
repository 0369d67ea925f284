/*
 * A control that shows nine toggle buttons, one for each compass cell plus the center, and keeps
 * their checked states matched to the Directions collection. OnApplyTemplate looks up the template
 * parts by name and stores them in a map from direction to button, and every other method reads
 * that map. Setting Directions, or applying the template, pushes the collection onto the buttons.
 * A user toggle works the other way: the button's Checked or Unchecked handler adds or removes its
 * direction and then raises the bubbling DirectionButtonToggled event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonControls
{
    [TemplatePart(Name = "PART_TopLeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_TopToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_TopRightToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_LeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_CenterToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_RightToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomLeftToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomToggleButton", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_BottomRightToggleButton", Type = typeof(ToggleButton))]
    public class MultiDirectionPicker : Control
    {
        /// <summary>
        /// The change callback runs only when a different collection object is assigned. Items
        /// added to or removed from the current collection do not reach the buttons through this
        /// path.
        /// </summary>
        public static readonly DependencyProperty DirectionsProperty = DependencyProperty.Register("Directions",
            typeof(ObservableCollection<Direction>), typeof(MultiDirectionPicker),
            new PropertyMetadata(new ObservableCollection<Direction>(), OnDirectionsChanged));

        public ObservableCollection<Direction> Directions
        {
            get { return (ObservableCollection<Direction>)GetValue(DirectionsProperty); }
            set { SetValue(DirectionsProperty, value); }
        }

        private static void OnDirectionsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((MultiDirectionPicker)sender).CheckToggleInDirections((ObservableCollection<Direction>)e.NewValue);
        }

        /// <summary>
        /// Sets each button's IsChecked to whether its direction is in the collection, so {Top,
        /// Left} checks those two buttons and unchecks the other seven. Each change to IsChecked
        /// runs the Checked or Unchecked handler, so it also raises DirectionButtonToggled.
        /// </summary>
        private void CheckToggleInDirections(ObservableCollection<Direction> directions)
        {
            // Before the template is applied there are no buttons yet, and OnApplyTemplate repeats
            // this sync once they exist.
            if (_toggleButtonDictionary == null)
            {
                return;
            }

            // Buttons missing from the template are stored as null values and are skipped here.
            foreach (var directionTogglePair in _toggleButtonDictionary.Where(pair => pair.Value != null))
            {
                directionTogglePair.Value.IsChecked = directions.Contains(directionTogglePair.Key);
            }
        }

        /// <summary>
        /// Null until OnApplyTemplate builds it; a value is null for any part the template lacks.
        /// </summary>
        private Dictionary<Direction, ToggleButton> _toggleButtonDictionary;

        /// <summary>
        /// Raised with plain RoutedEventArgs, so handlers read the current Directions to see the
        /// new selection.
        /// </summary>
        public static readonly RoutedEvent DirectionButtonToggledEvent =
            EventManager.RegisterRoutedEvent("DirectionButtonToggled", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(MultiDirectionPicker));

        public event RoutedEventHandler DirectionButtonToggled
        {
            add { AddHandler(DirectionButtonToggledEvent, value); }
            remove { RemoveHandler(DirectionButtonToggledEvent, value); }
        }

        static MultiDirectionPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiDirectionPicker),
                new FrameworkPropertyMetadata(typeof(MultiDirectionPicker)));
        }

        public MultiDirectionPicker()
        {
            SetCurrentValue(DirectionsProperty, new ObservableCollection<Direction>());
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each part is resolved with GetTemplateChild and cast with as, so a missing or
            // wrongly typed part becomes a null value rather than an exception.
            _toggleButtonDictionary = new Dictionary<Direction, ToggleButton>
            {
                {Direction.TopLeft, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_TopLeftToggleButton")) as ToggleButton},
                {Direction.Top, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_TopToggleButton")) as ToggleButton},
                {Direction.TopRight, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_TopRightToggleButton")) as ToggleButton},
                {Direction.Left, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_LeftToggleButton")) as ToggleButton},
                {Direction.Center, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_CenterToggleButton")) as ToggleButton},
                {Direction.Right, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_RightToggleButton")) as ToggleButton},
                {Direction.BottomLeft, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_BottomLeftToggleButton")) as ToggleButton},
                {Direction.Bottom, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_BottomToggleButton")) as ToggleButton},
                {Direction.BottomRight, GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_BottomRightToggleButton")) as ToggleButton}
            };
            // Handlers are attached only after the map is complete, because both handlers find the
            // sender's direction by looking it up in the map.
            _toggleButtonDictionary.Values.ToList().ForEach(x =>
                {
                    if (x != null)
                    {
                        x.Checked += DirectionToggleButton_Checked;
                        x.Unchecked += DirectionToggleButton_Unchecked;
                    }
                }
            );

            // Brings the new buttons in line with whatever Directions already holds.
            this.CheckToggleInDirections(Directions);
        }

        private void DirectionToggleButton_Unchecked(object sender, RoutedEventArgs routedEventArgs)
        {
            var checkedToggle = (ToggleButton)sender;
            // Finds the direction by a reverse lookup from button to key and removes it from
            // Directions; Remove does nothing if the direction is not there.
            this.Directions.Remove(this._toggleButtonDictionary.FirstOrDefault(
                    pair => Equals(pair.Value, checkedToggle)
                )
                .Key);

            this.RaiseEvent(new RoutedEventArgs(DirectionButtonToggledEvent));
        }

        private void DirectionToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            var checkedToggle = (ToggleButton)sender;
            Direction direction = _toggleButtonDictionary
                .FirstOrDefault(
                    pair => Equals(pair.Value, checkedToggle)
                )
                .Key;


            // The Contains check keeps each direction in the collection at most once. For example,
            // when CheckToggleInDirections checks a button whose direction is already listed,
            // nothing is added.
            if (!this.Directions.Contains(direction))
            {
                this.Directions.Add(direction);
            }

            this.RaiseEvent(new RoutedEventArgs(DirectionButtonToggledEvent));
        }
    }
}
