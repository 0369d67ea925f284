using System.Windows;

namespace RecorderUI.Utilities
{
    public static class DependencyObjectExtensions
    {
        public static T GetValue<T>(this DependencyObject d, DependencyProperty property)
        {
            return (T)d.GetValue(property);
        }
    }
}
