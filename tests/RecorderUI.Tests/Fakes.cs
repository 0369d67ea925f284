using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MonitorAware.Models;
using RecorderUI;
using RecorderUI.Utilities;
using Rect = System.Windows.Rect;

namespace RecorderUI.Tests
{
    internal class FakeScreens : IScreenRectanglesRetriever, IScreenProvider
    {
        private readonly ScreenInfo[] _screens;

        public FakeScreens(params ScreenInfo[] screens)
        {
            _screens = screens;
        }

        public static ScreenInfo Screen(int x, int y, int w, int h, int taskbar = 0)
        {
            return new ScreenInfo { Bounds = new Rectangle(x, y, w, h), WorkingArea = new Rectangle(x, y, w, h - taskbar) };
        }

        public Rectangle GetPrimaryScreenRectangle() => _screens[0].Bounds;

        public IEnumerable<Rectangle> GetScreensBounds() => _screens.Select(s => s.Bounds);

        public IEnumerable<Rectangle> GetScreensWorkingAreas() => _screens.Select(s => s.WorkingArea);

        public List<ScreenInfo> AllScreens => _screens.ToList();
    }

    internal class FakeDpi : IDPIChecker
    {
        private readonly double _dpi;

        public FakeDpi(double dpi)
        {
            _dpi = dpi;
        }

        public Dpi GetDpiFromRect(Rect sourceRect) => new Dpi(_dpi, _dpi);

        public Rect ScaleUIPointToPixelTransformBounds(Rect src) => src;

        public Dpi GetSystemDpi() => new Dpi(_dpi, _dpi);
    }
}
