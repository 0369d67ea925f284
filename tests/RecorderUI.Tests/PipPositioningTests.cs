using System;
using System.Windows;
using RecorderUI.Behaviors;
using Xunit;

namespace RecorderUI.Tests
{
    public class PipPositioningTests
    {
        private class FakeBehavior : IPipPositioningBehavior
        {
            public ICameraPreviewWindow Window => null;
            public Size AspectRatio { get; set; } = new Size(4, 3);
            public bool Enabled => true;
            public Rect Selection { get; set; }
            public PipPlacement Placement { get; set; }
            public double PipScale { get; set; }
            public void OnResizeCompleted() { }
        }

        private class Positioner : PipPositioningImpl
        {
            public Rect Position;

            public Positioner(IPipPositioningBehavior behavior, double dpi)
                : base(behavior, new FakeDpi(dpi), new FakeScreens(FakeScreens.Screen(0, 0, 1920, 1080, taskbar: 40), FakeScreens.Screen(1920, 0, 1920, 1080)))
            {
            }

            protected override void SetPosition(Rect position) => Position = position;
        }

        private static Rect Place(Rect selection, PipPlacement placement, double scale = 0.25, double dpi = 96)
        {
            var behavior = new FakeBehavior { Selection = selection, Placement = placement, PipScale = scale };
            var positioner = new Positioner(behavior, dpi);
            positioner.ApplyPlacement();
            return positioner.Position;
        }

        private static void AssertRect(Rect expected, Rect actual)
        {
            Assert.Equal(expected.X, actual.X, 2);
            Assert.Equal(expected.Y, actual.Y, 2);
            Assert.Equal(expected.Width, actual.Width, 2);
            Assert.Equal(expected.Height, actual.Height, 2);
        }

        [Fact]
        public void TaskbarIsCutInPixelsOfTheSelectionsMonitor()
        {
            // 1280x720 points at 144 dpi cover the primary 1920x1080 screen; its taskbar takes the last 40 pixels.
            AssertRect(new Rect(12, 508, 231.11, 173.33), Place(new Rect(0, 0, 1280, 720), PipPlacement.BottomLeft, dpi: 144));
        }

        [Fact]
        public void FullscreenPlacementCoversTheSelection()
        {
            AssertRect(new Rect(100, 100, 800, 600), Place(new Rect(100, 100, 800, 600), PipPlacement.Fullscreen));
        }

        [Theory]
        [InlineData(0.9, 0.5)]
        [InlineData(0.01, 0.1)]
        public void ScaleIsClampedToReasonableBounds(double scale, double clamped)
        {
            var behavior = new FakeBehavior { Selection = new Rect(100, 100, 800, 600), Placement = PipPlacement.TopLeft, PipScale = scale };
            var positioner = new Positioner(behavior, 96);

            positioner.ApplyPlacement();

            Assert.Equal(clamped, behavior.PipScale);
            Assert.Equal(800 * clamped, positioner.Position.Width, 2);
        }
    }
}
