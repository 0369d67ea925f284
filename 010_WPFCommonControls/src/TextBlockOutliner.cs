/*
 * A Border that, besides its normal drawing, strokes the glyph outlines of the text in its child
 * TextBlock. It picks up the child on Loaded and forces a redraw. OnRender then rebuilds the text
 * as geometry from the TextBlock's text and font settings and draws only its outline, using Stroke
 * and StrokeThickness. Both properties affect rendering, so changing either one redraws the
 * outline.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFCommonControls
{
    /// <summary>
    /// Draws an outline around TextBlock contents
    /// </summary>
    public class TextBlockOutliner : Border
    {

        /// <summary>
        /// Null until Loaded, or if the child is not a TextBlock; OnRender draws no outline while
        /// it is null.
        /// </summary>
        TextBlock _textBlock = null;

        /// <summary>
        /// Pen property wrapper for the rendered outline
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(TextBlockOutliner),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black),
                    FrameworkPropertyMetadataOptions.AffectsRender)
            );

        public TextBlockOutliner()
        {
            this.Loaded += TextBlockOutliner_Loaded;
        }

        /// <summary>
        /// The child is read only here, once loading is complete.
        /// </summary>
        private void TextBlockOutliner_Loaded(object sender, RoutedEventArgs e)
        {
            _textBlock = this.Child as TextBlock;
            InvalidateVisual();
        }

        /// <summary>
        /// Render the outline of the child TextBlock's text
        /// </summary>
        /// <param name="drawingContext">Active drawing context</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The outline is part of this element's own drawing, which is painted beneath its
            // children, so the TextBlock's own text appears over it.
            base.OnRender(drawingContext);
            if (_textBlock == null)
                return;

            // Takes the TextBlock's text, font family, style, weight, stretch and size, always
            // laid out left to right in the current culture. The foreground brush has no effect
            // because only the geometry is used.
            var backgroundFormattedText = new FormattedText(
                _textBlock.Text,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(_textBlock.FontFamily, _textBlock.FontStyle, _textBlock.FontWeight, _textBlock.FontStretch),
                _textBlock.FontSize,
                _textBlock.Foreground
                );
            // The geometry starts at this element's top-left corner, so the outline matches the
            // text only where the TextBlock itself starts there.
            Geometry background = backgroundFormattedText.BuildGeometry(new Point(0, 0));

            // A null brush means no fill, so only the pen stroke along the glyph edges is drawn.
            drawingContext.DrawGeometry(
                null,
                new Pen(this.Stroke, this.StrokeThickness),
                background);
        }


        /// <summary>
        /// Outline color
        /// </summary>
        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Thickness of the pen when drawing the outline
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(TextBlockOutliner),
                new FrameworkPropertyMetadata(
                    1.0,
                    FrameworkPropertyMetadataOptions.AffectsRender)
            );
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

    }
}
