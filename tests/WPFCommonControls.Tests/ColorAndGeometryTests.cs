using System.Drawing;
using System.Reflection;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Utilities;
using Xunit;
using WSize = System.Windows.Size;

namespace WPFCommonControls.Tests
{
    public class ColorAndGeometryTests
    {
        // FromColor takes a WPF colour, which Mono lacks; its body hands the channels to FromRgb.
        private static HSBColor FromRgb(int r, int g, int b) =>
            (HSBColor)typeof(HSBColor).GetMethod("FromRgb", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(int), typeof(int), typeof(int) }, null)
                .Invoke(null, new object[] { r, g, b });

        [Theory]
        [InlineData(0, 255, 255, 255, 0, 0)]
        [InlineData(120, 255, 255, 0, 255, 0)]
        [InlineData(240, 255, 128, 0, 0, 128)]
        [InlineData(30, 255, 255, 255, 128, 0)]
        [InlineData(360, 255, 255, 255, 0, 0)]
        [InlineData(77, 0, 200, 200, 200, 200)]
        public void HsbGivesColor(float h, float s, float b, int r, int g, int bl)
        {
            var color = new HSBColor(h, s, b).Color;

            Assert.Equal(new[] { 255, r, g, bl }, new int[] { color.A, color.R, color.G, color.B });
        }

        [Theory]
        [InlineData(255, 0, 0, 0, 255, 255)]
        [InlineData(0, 0, 128, 240, 255, 128)]
        [InlineData(255, 0, 255, 300, 255, 255)]
        [InlineData(90, 90, 90, 0, 0, 90)]
        [InlineData(0, 0, 0, 0, 0, 0)]
        public void ColorGivesHsb(int r, int g, int b, float h, float s, float br)
        {
            var hsb = FromRgb(r, g, b);

            Assert.Equal(h, hsb.H, 3);
            Assert.Equal(s, hsb.S, 3);
            Assert.Equal(br, hsb.B, 3);
        }

        [Theory]
        [InlineData(12, 40, 200)]
        [InlineData(250, 250, 10)]
        [InlineData(3, 200, 180)]
        public void ColorSurvivesRoundTrip(int r, int g, int b)
        {
            var hsb = FromRgb(r, g, b);
            var back = new HSBColor(hsb.H, hsb.S, hsb.B).Color;

            Assert.Equal(new[] { r, g, b }, new int[] { back.R, back.G, back.B });
        }

        [Theory]
        [InlineData(-5, 0, 10, 0)]
        [InlineData(5, 0, 10, 5)]
        [InlineData(15, 0, 10, 10)]
        public void ClampKeepsValueInRange(int value, int min, int max, int expected)
        {
            Assert.Equal(expected, value.Clamp(min, max));
        }

        [Theory]
        [InlineData(2.0, 0)]
        [InlineData(1.5, 1)]
        [InlineData(0.25, 2)]
        [InlineData(-3.125, 3)]
        public void NumberOfDecimalPlacesCountsDigits(double value, int expected)
        {
            Assert.Equal(expected, value.NumberOfDecimalPlaces());
        }

        [Theory]
        [InlineData(10, 10, true)]
        [InlineData(11, 10, false)]
        [InlineData(10, 11, false)]
        public void FitsInNeedsBothSidesToFit(double width, double height, bool expected)
        {
            Assert.Equal(expected, new WSize(width, height).FitsIn(new WSize(10, 10)));
        }

        [Fact]
        public void ExpandByGrowsEachSide()
        {
            Assert.Equal(new WSize(13, 24), new WSize(10, 20).ExpandBy(3, 4));
            Assert.Equal(new WSize(12, 22), new WSize(10, 20).ExpandBy(2));
        }

        [Theory]
        [InlineData(200, 100, 4, 3, 133.333, 100)]
        [InlineData(100, 200, 4, 3, 100, 75)]
        [InlineData(160, 120, 4, 3, 160, 120)]
        public void FitToSmallerDimensionKeepsRatio(double cw, double ch, double w, double h, double ew, double eh)
        {
            var size = SizeWithAspectRatio.FitToSmallerDimension(new WSize(cw, ch), w, h);

            Assert.Equal(ew, size.Width, 3);
            Assert.Equal(eh, size.Height, 3);
        }

        [Theory]
        [InlineData(true, 100, 50)]
        [InlineData(false, 100, 100)]
        public void ResizeBitmapHonoursAspectRatio(bool keep, int ew, int eh)
        {
            using (var source = new Bitmap(400, 200))
            using (var resized = BitmapUtils.ResizeBitmap(source, 100, 100, keep))
            {
                Assert.Equal(new[] { ew, eh }, new[] { resized.Width, resized.Height });
            }
        }

        [Theory]
        [InlineData(1.5f, 1)]
        [InlineData(0.5f, -1)]
        public void AdjustBrightnessMovesChannelsTheWayOfTheFactor(float factor, int sign)
        {
            using (var bmp = new Bitmap(4, 4))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(Color.FromArgb(255, 100, 100, 100));

                var pixel = BitmapUtils.AdjustBrightnessOfBitmap(bmp, factor).GetPixel(1, 1);

                Assert.Equal(sign, System.Math.Sign(pixel.R - 100));
                Assert.Equal(255, pixel.A);
            }
        }
    }
}
