/*
 * Describes a recording window: showing and closing it, its data context, transparency and
 * click-through options, custom resources, and a Closed event.
 */
using System;
using System.Windows;

namespace RecorderUI
{
    public interface IRecordingWindow
    {
        Window GetWindow();
        void Show();
        void Close();

        object DataContext { get; set; }
        bool AllowsTransparency { get; set; }
        bool ClickThruIfTransparent { get; set; }
        ResourceDictionary CustomResources { get; set; }

        event EventHandler Closed;
    }
}
