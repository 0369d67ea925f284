/*
 * Supplies the bounds of the virtual screen as one Rect.
 */
using System.Windows;

namespace RecorderUI.Utilities
{
    public interface IVirtualScreen
    {
        Rect GetRect();
    }
}
