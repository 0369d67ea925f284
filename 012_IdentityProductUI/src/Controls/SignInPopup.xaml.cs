/*
 * Wraps a profile popup whose open state is driven by the IsPopupOpen dependency property and
 * limited to signed-in users. On load, it measures its contents to place the popup.
 */
using System.Windows;
using System.Windows.Controls;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for SignInPopup.xaml
    /// </summary>
    public partial class SignInPopup
    {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof (bool), typeof (SignInPopup), new PropertyMetadata(false, OnIsPopupOpenChanged));

        public SignInPopup()
        {
            InitializeComponent();
        }

        private ProfileViewModel ViewModel => (ProfileViewModel) DataContext;

        private void OnIsPopupOpenChanged()
        {
            // The popup opens only when the property is true and the view model reports SignedIn.
            // This check runs only when IsPopupOpen changes.
            ProfilePopup.IsOpen = IsPopupOpen && ViewModel.SignedIn;
        }

        public bool IsPopupOpen
        {
            get => (bool) GetValue(IsPopupOpenProperty);
            set => SetValue(IsPopupOpenProperty, value);
        }

        private static void OnIsPopupOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SignInPopup)sender).OnIsPopupOpenChanged();
        }

        private void OnPopupLoaded(object sender, RoutedEventArgs e)
        {
            // Measuring against infinite space gives the natural size of the contents. Arranging
            // them next sets ActualHeight before the popup is shown.
            PopupContents.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            PopupContents.Arrange(new Rect(0, 0, PopupContents.DesiredSize.Width, PopupContents.DesiredSize.Height));
            // Example: contents 200 high give a vertical offset of 110.
            ProfilePopup.VerticalOffset = (PopupContents.ActualHeight / 2) + 10;
        }
    }
}
