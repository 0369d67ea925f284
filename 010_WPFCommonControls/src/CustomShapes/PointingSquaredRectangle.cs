using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
    /// <summary>A rectangle with a small arrow on the side named by PointPosition.</summary>
    public class PointingSquaredRectangle : Shape
    {
        private const double ArrowSize = 8.0;

        public static readonly DependencyProperty PointPositionProperty = DependencyProperty.Register(
            nameof(PointPosition), typeof(Position), typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(Position.Top, FrameworkPropertyMetadataOptions.AffectsRender));

        public Position PointPosition
        {
            get => (Position)GetValue(PointPositionProperty);
            set => SetValue(PointPositionProperty, value);
        }

        protected override Geometry DefiningGeometry => CreateGeometry(RenderSize);

        protected override Size MeasureOverride(Size constraint) => new Size(StrokeThickness, StrokeThickness);

        protected override Size ArrangeOverride(Size finalSize) => finalSize;

        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = Stroke == null || StrokeThickness <= 0 ? null : new Pen(Stroke, StrokeThickness);
            drawingContext.DrawGeometry(Fill, pen, CreateGeometry(RenderSize));
        }

        private Geometry CreateGeometry(Size size)
        {
            double half = StrokeThickness / 2;
            double left = half, top = half, right = size.Width - half, bottom = size.Height - half;
            switch (PointPosition)
            {
                case Position.Left: left += ArrowSize; break;
                case Position.Top: top += ArrowSize; break;
                case Position.Right: right -= ArrowSize; break;
                case Position.Bottom: bottom -= ArrowSize; break;
            }
            if (right < left) right = left;
            if (bottom < top) bottom = top;
            double midX = (left + right) / 2, midY = (top + bottom) / 2;

            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                ctx.BeginFigure(new Point(left, top), true, true);
                if (PointPosition == Position.Top)
                {
                    ctx.LineTo(new Point(midX - ArrowSize, top), true, true);
                    ctx.LineTo(new Point(midX, top - ArrowSize), true, true);
                    ctx.LineTo(new Point(midX + ArrowSize, top), true, true);
                }
                ctx.LineTo(new Point(right, top), true, true);
                if (PointPosition == Position.Right)
                {
                    ctx.LineTo(new Point(right, midY - ArrowSize), true, true);
                    ctx.LineTo(new Point(right + ArrowSize, midY), true, true);
                    ctx.LineTo(new Point(right, midY + ArrowSize), true, true);
                }
                ctx.LineTo(new Point(right, bottom), true, true);
                if (PointPosition == Position.Bottom)
                {
                    ctx.LineTo(new Point(midX + ArrowSize, bottom), true, true);
                    ctx.LineTo(new Point(midX, bottom + ArrowSize), true, true);
                    ctx.LineTo(new Point(midX - ArrowSize, bottom), true, true);
                }
                ctx.LineTo(new Point(left, bottom), true, true);
                if (PointPosition == Position.Left)
                {
                    ctx.LineTo(new Point(left, midY + ArrowSize), true, true);
                    ctx.LineTo(new Point(left - ArrowSize, midY), true, true);
                    ctx.LineTo(new Point(left, midY - ArrowSize), true, true);
                }
            }
            geometry.Freeze();
            return geometry;
        }
    }
}
