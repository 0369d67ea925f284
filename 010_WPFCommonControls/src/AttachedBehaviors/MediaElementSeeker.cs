/*
 * Keeps a Slider and a MediaElement in step in both directions, with the slider's value and
 * maximum measured in milliseconds of media time. A dispatcher timer started on attach copies the
 * media position into the slider. Drag and mouse-up events on the slider write the slider value
 * back as the media position. Assigning TargetMediaElement moves the MediaOpened subscription to
 * the new element, and each opened file sets the slider maximum to its duration. Both directions
 * end in ChangeSliderValue, which seeks only when the change came from the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Custom behavior that updates a slider when a mediaelement plays a media file
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Slider}" />
    public class MediaElementSeeker : Behavior<Slider>
    {
        /// <summary>
        /// Runs on the UI dispatcher, so each tick can read the media element and write the slider
        /// directly, without marshalling.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private Slider _attachedElement;

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _timer.Interval = TimeSpan.FromMilliseconds(200); // Uses more CPU but provides offers smoother experience when scrubbing.
            _timer.Tick += TimerTick;
            _timer.Start();

            // Passing true for handledEventsToo makes the handler run even after the slider or its
            // thumb has already marked the drag or mouse-up event handled.
            _attachedElement.AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(UserChangedValueEventHandler), true);
            _attachedElement.AddHandler(UIElement.MouseUpEvent, new RoutedEventHandler(UserChangedValueEventHandler), true);
        }

        protected override void OnDetaching()
        {
            _timer.Stop();
            _timer.Tick -= TimerTick;
            _attachedElement.RemoveHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(UserChangedValueEventHandler));
            _attachedElement.RemoveHandler(UIElement.MouseUpEvent, new RoutedEventHandler(UserChangedValueEventHandler));
            if (TargetMediaElement != null)
                TargetMediaElement.MediaOpened -= MediaElementSeekerMediaOpened;
        }

        /// <summary>
        /// Handles change in the Slider value by a user so that the media player will seek
        /// </summary>
        private void UserChangedValueEventHandler(object sender, EventArgs e)
        {
            ChangeSliderValue(_attachedElement.Value, true);
        }

        /// <summary>
        /// Called whenever the attached slider's timer ticks. Handles updating the slider when the media is playing
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            if (TargetMediaElement == null)
                return;

            ChangeSliderValue(TargetMediaElement.Position.TotalMilliseconds, false);
        }

        /// <summary>
        /// For user changes the value is rounded to whole milliseconds for the seek, so 1234.6
        /// becomes a 1235 ms position. Timer changes skip the seek and only move the slider.
        /// </summary>
        private void ChangeSliderValue(double value, bool fromUser)
        {
            if (fromUser)
            {
                if (TargetMediaElement == null)
                    return;

                TargetMediaElement.Position = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(value));
            }

            _attachedElement.Value = value;
        }

        /// <summary>
        /// Gets or sets target media element
        /// </summary>
        public MediaElement TargetMediaElement
        {
            get => (MediaElement)GetValue(TargetMediaElementProperty);
            set => SetValue(TargetMediaElementProperty, value);
        }

        /// <summary>
        /// The <see cref="DependencyProperty"/> that defines the <see cref="TargetMediaElement"/> property.
        /// </summary>
        public static readonly DependencyProperty TargetMediaElementProperty =
            DependencyProperty.Register(nameof(TargetMediaElement), typeof(MediaElement), typeof(MediaElementSeeker), new PropertyMetadata(null, OnTargetMediaElementChanged));

        /// <summary>
        /// Moves the MediaOpened handler from the old element to the new one, so only the currently
        /// assigned element sets the slider maximum.
        /// </summary>
        private static void OnTargetMediaElementChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
                ((MediaElement)e.NewValue).MediaOpened += ((MediaElementSeeker)sender).MediaElementSeekerMediaOpened;

            if (e.OldValue != null)
                ((MediaElement)e.OldValue).MediaOpened -= ((MediaElementSeeker)sender).MediaElementSeekerMediaOpened;
        }

        /// <summary>
        /// Handles the <see cref="MediaElement.MediaOpened"/> event of the attached <see cref="MediaElement"/>
        /// </summary>
        private void MediaElementSeekerMediaOpened(object sender, RoutedEventArgs e)
        {
            // A 90-second file gives a maximum of 90000, which matches the millisecond units the
            // timer writes into Value.
            _attachedElement.Maximum = TargetMediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
        }
    }
}
