namespace WPFCommonControls.AttachedBehaviors
{
    using System;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interactivity;

    using WPFCommonControls.CustomShapes;

    public class PopupContextualPointDirectionBehavior
        : Behavior<Popup>
    {
        public static readonly DependencyProperty PointingRectangleProperty =
            DependencyProperty.Register(
                "PointingRectangle",
                typeof(PointingSquaredRectangle),
                typeof(PopupContextualPointDirectionBehavior),
                new PropertyMetadata(null, null));

        private Popup _attachedPopup;

        public PointingSquaredRectangle PointingRectangle
        {
            get { return (PointingSquaredRectangle)GetValue(PointingRectangleProperty); }
            set { SetValue(PointingRectangleProperty, value); }
        }

        protected override void OnAttached()
        {
            _attachedPopup = AssociatedObject;

            _attachedPopup.Opened += OnParentPopupOpened;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            _attachedPopup.Opened -= OnParentPopupOpened;

            base.OnDetaching();
        }

        private void OnParentPopupOpened(object sender, EventArgs e)
        {
            if (PointingRectangle is null)
            {
                return;
            }

            if (AssociatedObject.Placement == PlacementMode.Bottom
                || AssociatedObject.Placement == PlacementMode.Top)
            {
                PointingRectangle.PointPosition = PopupIsAboveTarget() ? Position.Bottom : Position.Top;
            }
            else if (AssociatedObject.Placement == PlacementMode.Left
                     || AssociatedObject.Placement == PlacementMode.Right)
            {
                PointingRectangle.PointPosition = PopupIsLeftOfTarget() ? Position.Right : Position.Left;
            }
        }

        private bool PopupIsAboveTarget()
        {
            // Note: translates the point declared below to the coordinate system of the target
            // of the Popup.  The Popup is initially based on the coordinate system of the element
            // it is placed near, so if it is above the target, the translated point will be a negative value.
            var point = _attachedPopup.Child.TranslatePoint(new Point(0.0, 0.0), _attachedPopup.PlacementTarget);
            return point.Y < 0.0;
        }

        private bool PopupIsLeftOfTarget()
        {
            // Note: translates the point declared below to the coordinate system of the target
            // of the Popup.  The Popup is initially based on the coordinate system of the element
            // it is placed near, so if it is left of the target, the translated point will be a negative value.
            var point = _attachedPopup.Child.TranslatePoint(new Point(0.0, 0.0), _attachedPopup.PlacementTarget);
            return point.X < 0.0;
        }
    }
}
