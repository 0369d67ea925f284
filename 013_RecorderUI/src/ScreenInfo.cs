using System.Drawing;

namespace RecorderUI
{
    public class ScreenInfo
    {
        public Rectangle Bounds { get; set; }

        public Rectangle WorkingArea { get; set; }
    }
}
