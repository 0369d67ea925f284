using System.Collections.Generic;

namespace RecorderUI
{
    /// <summary>
    /// Client code can use this interface to get a list of the screens for the current user environment. Using this
    /// interface in place of System.Windows.Forms.Screen allows client code to use this component to get that detail,
    /// in a testable way. See ScreenProvider.cs for the full usage.
    /// </summary>
    public interface IScreenProvider
    {
        List<ScreenInfo> AllScreens { get; }
    }
}
