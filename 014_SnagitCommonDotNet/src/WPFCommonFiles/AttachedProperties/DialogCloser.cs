/*
 * Attached property that closes a window through its DialogResult. Setting the value, by
 * SetDialogResult or by a binding, runs DialogResultChanged, which copies the value onto the
 * Window.
 */
using System.Windows;

namespace WPFCommonFiles.AttachedProperties
{
    /// <summary>
    /// AttachedProperty to programatically set a dialog Result and close it.
    /// </summary>
    public static class DialogCloser
    {
        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }

        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogCloser), new PropertyMetadata(DialogResultChanged));

        /// <summary>
        /// Runs only when the value changes, and ignores non-Window targets. WPF throws if
        /// DialogResult is set on a window that was not shown with ShowDialog.
        /// </summary>
        private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                window.DialogResult = e.NewValue as bool?;
            }
        }

        public static bool? GetDialogResult(Window target)
        {
            return (bool?)target.GetValue(DialogResultProperty);
        }
    }
}
