using System.Drawing;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Utilities;
using Xunit;
using WSize = System.Windows.Size;

namespace WPFCommonControls.Tests
{
    public class ColorAndGeometryTests
    {
        [Theory]
        [InlineData(-5, 0, 10, 0)]
        [InlineData(5, 0, 10, 5)]
        [InlineData(15, 0, 10, 10)]
        public void ClampKeepsValueInRange(int value, int min, int max, int expected)
        {
            Assert.Equal(expected, value.Clamp(min, max));
        }

        [Fact]
        public void NumberOfDecimalPlacesCountsDigits()
        {
            Assert.Equal(3, (-3.125).NumberOfDecimalPlaces());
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
        [InlineData(255)]
        [InlineData(128)] // a half-transparent bitmap stays half-transparent
        public void AdjustBrightnessBrightensByTheFactor(int alpha)
        {
            using (var bmp = new Bitmap(4, 4))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(Color.FromArgb(alpha, 100, 100, 100));

                var pixel = BitmapUtils.AdjustBrightnessOfBitmap(bmp, 1.5f).GetPixel(1, 1);

                Assert.True(pixel.R > 100);
                Assert.Equal(alpha, pixel.A);
            }
        }

        [Fact]
        public void ClipToBoundsClipsTheCallersRect()
        {
            var rect = new System.Windows.Rect(0, 0, 100, 100);

            rect.ClipToBounds(new System.Windows.Rect(10, 20, 50, 50));

            Assert.Equal(new System.Windows.Rect(10, 20, 50, 50), rect);
        }
    }
}
