using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RecorderUI
{
    public class ScreenProvider : IScreenProvider
    {
        public List<ScreenInfo> AllScreens => Screen.AllScreens.Select(s => new ScreenInfo { Bounds = s.Bounds, WorkingArea = s.WorkingArea }).ToList();
    }
}
