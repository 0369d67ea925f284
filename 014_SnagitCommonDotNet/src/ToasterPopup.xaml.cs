/*
 * Popup for notification toasts that places itself near the bottom-right of the work area and runs
 * open and close storyboards. After the open animation finishes, it closes at once unless the
 * mouse is over it. In that case, closing waits for the mouse to leave.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Point = System.Windows.Point;
using ObsaDex.Win32;
using System.Windows.Controls.Primitives;

namespace SnagitCommonDotNet
{
    /// <summary>
    /// Interaction logic for ToasterPopup.xaml
    /// </summary>
    public partial class ToasterPopup
    {
        public ToasterPopup()
        {
            InitializeComponent();

            // WPF uses this callback only while the popup's Placement is Custom.
            CustomPopupPlacementCallback += ToasterPlacementCallback;
        }

        /// <summary>
        /// Subtracts the scaled 400 by 100 toast size, which matches ToasterViewModel's constants,
        /// from the scaled work-area size. If the conversions give 1920 by 1040 and 400 by 100, the
        /// popup's top-left lands at (1520, 940).
        /// </summary>
        private CustomPopupPlacement[] ToasterPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            const double notificationPopupOffsetY = 100;
            const int notificationPopupOffsetX = 400;

            var workAreaSize = SystemParameters.WorkArea;
            var notificationPopupHeight = ScaleUI.ConvertPointToPixelY(workAreaSize.Height);
            var notificationPopupWidth = ScaleUI.ConvertPointToPixelX(workAreaSize.Width);

            var scaledNotifcationPopupOffsetX = ScaleUI.ConvertPointToPixelX(notificationPopupOffsetX);
            var scaledNotifcationPopupOffsetY = ScaleUI.ConvertPointToPixelY(notificationPopupOffsetY);
            var notificationPopupVerticalOffset = notificationPopupHeight - scaledNotifcationPopupOffsetY;
            var notificationPopupHorizontalOffset = notificationPopupWidth - scaledNotifcationPopupOffsetX;

            return new[]
            {
                new CustomPopupPlacement(new Point(notificationPopupHorizontalOffset,notificationPopupVerticalOffset), PopupPrimaryAxis.Vertical)
            };

        }

        private void OnOpenStoryboardCompleted(object sender, System.EventArgs e)
        {
            if (IsMouseOver)
            {
                MouseLeave += OnMouseLeave;
            }
            else
            {
                CloseToaster();
            }
        }

        /// <summary>
        /// Unsubscribes first, so one leave triggers one close and the handler does not pile up
        /// across later showings.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeave -= OnMouseLeave;
            CloseToaster();
        }

        private void CloseToaster()
        {
            var closeStoryboard = (Storyboard)FindResource("PopupCloseStoryboard");
            closeStoryboard?.Begin();
        }

        private void OnOpened(object sender, System.EventArgs e)
        {
            var openStoryboard = (Storyboard)FindResource("PopupOpenStoryboard");
            openStoryboard?.Begin();
        }
    }
}
