/*
 * Draws an unfilled progress arc that grows counterclockwise from the top of the control as
 * Position moves toward UpperLimit. A change to either property invalidates the visual, so the
 * geometry is built again from the current values and render size. The arc is fitted inside the
 * render size, inset by half the stroke thickness.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Identity.Product.UI.Controls
{
    public class PositionArc : Shape
    {
        /// <summary>
        /// Dependency property registration for <see cref="Position"/> property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
            "Position", typeof (double), typeof (PositionArc),
            new PropertyMetadata(default(double), AnglesChanged));

        /// <summary>
        /// Dependency property registration for <see cref="UpperLimit"/> property.
        /// </summary>
        public static readonly DependencyProperty UpperLimitProperty = DependencyProperty.Register(
            "UpperLimit", typeof (double), typeof (PositionArc),
            new PropertyMetadata(default(double), AnglesChanged));

        /// <summary>
        /// Gets or sets start angle.
        /// </summary>
        public double Position
        {
            get { return (double) GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets upper limit
        /// </summary>
        public double UpperLimit
        {
            get { return (double)GetValue(UpperLimitProperty);  }
            set { SetValue(UpperLimitProperty, value);  }
        }

        /// <summary>
        /// Gets geometry that defines this <see cref="Shape"/>.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get { return GetArcGeometry(); }
        }

        /// <summary>
        /// This callback is shared by both properties, so a change to either one causes a redraw.
        /// </summary>
        private static void AnglesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as PositionArc;
            control?.InvalidateVisual();
        }

        private Geometry GetArcGeometry()
        {
            const double startAngle = 90;
            // Example: Position 25 and UpperLimit 100 give 360*25/100+90 = 180, the left-middle
            // point. Capping at UpperLimit - .01 stops the arc just short of 450, so the two
            // endpoints never meet in a full, zero-length circle.
            var endAngle = 360 * Math.Min(Position, UpperLimit - .01) / UpperLimit + startAngle;
            var startPoint = PointAtAngle(startAngle);
            var endPoint = PointAtAngle(endAngle);
            var arcSize = new Size(Math.Max(0, (RenderSize.Width - StrokeThickness) / 2),
                Math.Max(0, (RenderSize.Height - StrokeThickness) / 2));
            // Above 180 degrees, ArcTo must take the long way round. Without this flag it would
            // draw the short, complementary arc.
            var isLargeArc = Math.Abs(endAngle - startAngle) > 180;

            var geom = new StreamGeometry();
            using (var ctx = geom.Open())
            {
                // The figure starts at the end angle and sweeps clockwise back to the top. The
                // figure is neither filled nor closed, so only the stroke is drawn.
                ctx.BeginFigure(endPoint, false, false);
                ctx.ArcTo(startPoint, arcSize, 0, isLargeArc, SweepDirection.Clockwise, true, false);
            }
            // Shifts the geometry by half the stroke, because PointAtAngle measures from an origin
            // already inset by that amount.
            geom.Transform = new TranslateTransform(StrokeThickness / 2, StrokeThickness / 2);
            return geom;
        }

        private Point PointAtAngle(double angle)
        {
            var angleRad = angle * Math.PI / 180;
            var maxWidth = (RenderSize.Width - StrokeThickness) / 2;
            var maxHeight = (RenderSize.Height - StrokeThickness) / 2;
            var x = maxWidth + maxWidth * Math.Cos(angleRad);
            // The sine is subtracted because screen y grows downward, so angles run
            // counterclockwise on screen. Example: a width of 100 and a stroke of 10 give
            // PointAtAngle(90) = (45, 0), which is (50, 5) after the translate.
            var y = maxHeight - maxHeight * Math.Sin(angleRad);

            return new Point(x, y);
        }
    }
}
