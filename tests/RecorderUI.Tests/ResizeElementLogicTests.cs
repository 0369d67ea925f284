using System.Windows;
using RecorderUI.Behaviors;
using RecorderUI.Utilities;
using Xunit;

namespace RecorderUI.Tests
{
    public class ResizeElementLogicTests
    {
        private class FakeBehavior : IResizeElementBehavior
        {
            public Point Mouse;
            public int Started, Completed;

            public Point GetMousePostion() => Mouse;
            public void CaptureMouse() { }
            public void ReleaseMouseCapture() { }
            public void FireDragStarted() => Started++;
            public void FireDragCompleted(Rect rect) => Completed++;
            public int MinHeight { get; set; } = 64;
            public int MinWidth { get; set; } = 64;
            public int MaxHeight { get; set; } = 1200;
            public int MaxWidth { get; set; } = 1920;
            public int ResizeMargin { get; set; } = 15;
            public bool SnapToEvenDimensions { get; set; } = true;
            public bool IsResizing { get; set; }
            public bool CanResize { get; set; } = true;
            public Rect ElementPosition { get; set; } = new Rect(100, 100, 200, 200);
            public ResizeCursor CursorOverride { get; set; }
            public double MinimumHorizontalDragDistance => 4;
            public double MinimumVerticalDragDistance => 4;
            public bool Force1X1Ratio { get; set; }
            public bool Force16X9Ratio { get; set; }
            public bool Force4X3Ratio { get; set; }
            public bool EnableScalingRestriction { get; set; }
        }

        private static Rect Drag(FakeBehavior behavior, double fromX, double fromY, double toX, double toY)
        {
            var logic = new ResizeElementLogic(behavior, new ScreenBoundsHelper(new FakeScreens(FakeScreens.Screen(0, 0, 1920, 1080))));
            behavior.Mouse = new Point(fromX, fromY);
            logic.MouseDown();
            behavior.Mouse = new Point(toX, toY);
            logic.MouseMove();
            logic.MouseUp();
            return behavior.ElementPosition;
        }

        [Fact]
        public void DraggingTheBottomRightHandleResizesFromTheTopLeftCornerAndReportsTheDrag()
        {
            var behavior = new FakeBehavior();

            var rect = Drag(behavior, 295, 295, 320, 310);

            Assert.Equal(new Rect(100, 100, 220, 210), rect);
            Assert.Equal(1, behavior.Started);
            Assert.Equal(1, behavior.Completed);
            Assert.False(behavior.IsResizing);
        }

        [Theory]
        [InlineData(105, 105, 80, 90, 80, 90, 220, 210)]    // north-west
        [InlineData(200, 105, 250, 90, 100, 90, 200, 210)]  // north: width stays
        [InlineData(295, 105, 320, 90, 100, 90, 220, 210)]  // north-east
        [InlineData(295, 200, 320, 250, 100, 100, 220, 200)] // east: height stays
        [InlineData(200, 295, 250, 310, 100, 100, 200, 210)] // south
        [InlineData(105, 295, 80, 310, 80, 100, 220, 210)]  // south-west
        [InlineData(105, 200, 80, 250, 80, 100, 220, 200)]  // west
        [InlineData(200, 200, 230, 220, 130, 120, 200, 200)] // inside: moves
        [InlineData(295, 200, 60, 200, 36, 100, 64, 200)]   // east handle dragged past the left edge: flips, keeps the minimum
        public void EachHandleMovesOnlyItsOwnEdges(double fromX, double fromY, double toX, double toY, double x, double y, double w, double h)
        {
            Assert.Equal(new Rect(x, y, w, h), Drag(new FakeBehavior(), fromX, fromY, toX, toY));
        }

        [Theory]
        [InlineData(false, 110, 110, 100, 100, 64, 64)]    // minimum size
        [InlineData(true, 150, 150, 100, 100, 128, 128)]   // scaled-video minimum
        [InlineData(false, 2000, 1500, 20, 0, 1900, 1080)] // maximum height, then kept on the virtual screen
        public void SizeIsKeptWithinTheLimits(bool scalingRestriction, double toX, double toY, double x, double y, double w, double h)
        {
            var behavior = new FakeBehavior { EnableScalingRestriction = scalingRestriction };

            Assert.Equal(new Rect(x, y, w, h), Drag(behavior, 295, 295, toX, toY));
        }

        [Theory]
        [InlineData(true, 202, 204)]
        [InlineData(false, 201, 203)]
        public void SizesSnapUpToEvenNumbersWhenAsked(bool snap, double w, double h)
        {
            var rect = Drag(new FakeBehavior { SnapToEvenDimensions = snap }, 295, 295, 301, 303);

            Assert.Equal(new Size(w, h), rect.Size);
        }

        [Fact]
        public void ForcedRatioGrowsTheShortSideToCoverTheMouse()
        {
            var rect = Drag(new FakeBehavior { Force16X9Ratio = true }, 295, 295, 420, 300);

            Assert.Equal(new Rect(100, 100, 356, 200), rect);
        }

        [Fact]
        public void ForcedRatioOnASideHandleSetsTheOtherSide()
        {
            var rect = Drag(new FakeBehavior { Force4X3Ratio = true }, 295, 200, 320, 200);

            Assert.Equal(new Rect(100, 100, 220, 166), rect);
        }

        [Fact]
        public void AMoveBelowTheDragDistanceDoesNotStartADrag()
        {
            var behavior = new FakeBehavior();

            var rect = Drag(behavior, 200, 200, 203, 202);

            Assert.Equal(new Rect(100, 100, 200, 200), rect);
            Assert.Equal(0, behavior.Started);
            Assert.Equal(0, behavior.Completed);
        }

        [Theory]
        [InlineData(105, 105, ResizeCursor.SizeNWSE)]
        [InlineData(295, 105, ResizeCursor.SizeNESW)]
        [InlineData(200, 295, ResizeCursor.SizeNS)]
        [InlineData(105, 200, ResizeCursor.SizeWE)]
        [InlineData(200, 200, ResizeCursor.SizeAll)]
        public void HoveringShowsTheCursorOfTheHandle(double x, double y, ResizeCursor cursor)
        {
            var behavior = new FakeBehavior { Mouse = new Point(x, y) };
            var logic = new ResizeElementLogic(behavior, new ScreenBoundsHelper(new FakeScreens(FakeScreens.Screen(0, 0, 1920, 1080))));

            logic.MouseMove();

            Assert.Equal(cursor, behavior.CursorOverride);
        }
    }
}
