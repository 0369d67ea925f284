/*
 * Modal window that hosts a ReusableDialogContent and uses that content's ReusableDialogViewModel
 * as its own DataContext, so header, footer and content bind to one model. Static helpers create
 * the window centered on an owner. They map the result either to the clicked button or to a bool.
 * The constructor wires the handlers for Escape, deactivation, moving and closing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonFiles.CustomControls;
using WPFCommonControls.MessageDialog;
using WPFCommonFiles.ViewModel;

namespace WPFCommonFiles.Dialogs
{
    /// <summary>
    /// Interaction logic for ReusableDialog.xaml
    /// </summary>
    public partial class ReusableDialog : Window
    {
        public ReusableDialog(ReusableDialogContent content)
        {
            InitializeComponent();

            // ReusableDialogContent here is the element named in the markup, not the type.
            ReusableDialogContent.Content = content;

            ViewModel = content.ViewModel;
            KeyDown += CloseWindowOnEscape;
            Deactivated += CheckPopup;
            LocationChanged += CheckPopup;
            Closed += DialogClosed;

        }

        private void DialogClosed(object sender, EventArgs e)
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Clears the window's own Content once it has closed, detaching the hosted control.
            Content = null;
        }

        public static ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content)
        {
            ReusableDialog dialog = CreateReusableDialog(content, Application.Current.MainWindow);
            bool? showDialog = dialog.ShowDialog();

            // A null result maps to None. True or false returns the view model's ButtonClicked;
            // Escape, for example, leaves that at whatever value it already held.
            return !showDialog.HasValue ? ReusableDialogButtonType.None : dialog.ButtonClicked;
        }

        public static bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar = false)
        {
            ReusableDialog dialog = CreateReusableDialog(content, owner, showInTaskbar);
            // Null and false both become false, so the secondary and third buttons look the same
            // to callers of this method.
            return dialog.ShowDialog().GetValueOrDefault();
        }

        public static bool ShowModal(ReusableDialogContent content, bool showInTaskbar = false)
        {
            Window owner = Application.Current.MainWindow;

            return ShowModal(content, owner, showInTaskbar);
        }

        private static ReusableDialog CreateReusableDialog(ReusableDialogContent content, Window owner, bool showInTaskbar = false)
        {
            var dialog = new ReusableDialog(content)
            {
                Owner = owner,
                ShowInTaskbar = showInTaskbar,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            return dialog;
        }

        public ReusableDialogViewModel ViewModel
        {
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }

        private void CloseWindowOnEscape(object sender, KeyEventArgs e)
        {
            // Setting ShowWindowCloseButton to false in the view model also turns EnableEscapeKey
            // off.
            if (ViewModel.EnableEscapeKey && e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false;
                Close();
            }
        }

        private void CheckPopup(object sender, EventArgs e) => PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(false);


        ReusableDialogButtonType ButtonClicked => ViewModel.ButtonClicked;

        /// <summary>
        /// Adds 35 for the header and 60 when the footer shows: content of 200 gives 295, or 235
        /// without a footer. SizeToContent is switched to Manual first, so content sizing does not
        /// override the fixed Height.
        /// </summary>
        public void SetHeightForContent(double contentHeight)
        {
            const double FOOTERHEIGHT = 60;
            const double HEADERHGEIGHT = 35;

            double calculatedHeight = contentHeight + HEADERHGEIGHT;

            if (ViewModel.ShouldShowFooter == true)
            {
                calculatedHeight = calculatedHeight + FOOTERHEIGHT;
            }

            SizeToContent = SizeToContent.Manual;
            Height = calculatedHeight;
        }
    }
}
