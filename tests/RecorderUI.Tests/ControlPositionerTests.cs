using System.Windows;
using RecorderUI.Utilities;
using Xunit;

namespace RecorderUI.Tests
{
    public class ControlPositionerTests
    {
        private static ControlPositioner Positioner(double dpi = 96)
        {
            return new ControlPositioner(new FakeScreens(FakeScreens.Screen(0, 0, 1920, 1080, taskbar: 40), FakeScreens.Screen(1920, 0, 1920, 1080)), new FakeDpi(dpi));
        }

        [Fact]
        public void HudIsCentredBelowTheSelection()
        {
            var point = Positioner().GetIdealPosition(new Rect(500, 200, 600, 400), new Size(400, 60), 0d, out bool mustMinimize, true);

            Assert.Equal(new Point(600, 600), point);
            Assert.False(mustMinimize);
        }

        [Theory]
        [InlineData(500, 900, 600, 100, 600, 840)]   // no room below above the taskbar: above
        [InlineData(1800, 100, 120, 100, 1520, 200)] // at the right edge: kept on the screen
        [InlineData(2400, 100, 600, 400, 2500, 500)] // on the second screen
        [InlineData(0, 0, 1920, 1080, 760, 980)]     // whole screen: inside, above the taskbar
        public void HudStaysInTheWorkingAreaOfTheSelectionsScreen(double x, double y, double w, double h, double hudX, double hudY)
        {
            var point = Positioner().GetIdealPosition(new Rect(x, y, w, h), new Size(400, 60), 0d, out bool mustMinimize, true);

            Assert.Equal(new Point(hudX, hudY), point);
            Assert.False(mustMinimize);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void HudThatFitsNowhereMustMinimizeWhenItCan(bool isMinimizable, bool expected)
        {
            Positioner().GetIdealPosition(new Rect(900, 0, 100, 1040), new Size(400, 60), 0d, out bool mustMinimize, isMinimizable);

            Assert.Equal(expected, mustMinimize);
        }

        [Fact]
        public void HudSizeIsScaledByTheSelectionsDpi()
        {
            var point = Positioner(144).GetIdealPosition(new Rect(500, 900, 600, 100), new Size(400, 60), 0d, out _, true);

            Assert.Equal(new Point(500, 810), point);
        }

        [Fact]
        public void MinimizedHudSitsInsideTheBottomOfAFullHeightSelection()
        {
            var point = Positioner().GetMinimizedPosition(new Rect(900, 0, 100, 1040), new Size(80, 40));

            Assert.Equal(new Point(910, 1000), point);
        }
    }
}
