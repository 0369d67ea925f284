/*
 * Hosts an account panel whose markup, loaded by InitializeComponent, can bind to six dependency
 * properties: sign-in state, two identity strings, a profile image, a list of strings and a
 * command. The constructor gives each instance its own empty string collection before the markup
 * loads. The profile image falls back to a bundled default picture when no value is set.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFCommonControls;


public partial class AccountRadiator : UserControl
{
    #region DependencyProperties

    /// <summary>
    /// Registered without metadata, so IsSignedIn is false and the two identity strings are null
    /// until a caller sets or binds them.
    /// </summary>
    public static readonly DependencyProperty IsSignedInProperty =
        DependencyProperty.Register("IsSignedIn",
                                    typeof(bool),
                                    typeof(AccountRadiator));

    public static readonly DependencyProperty IdentityPrimaryTextProperty =
        DependencyProperty.Register("IdentityPrimaryText",
                                    typeof(string),
                                    typeof(AccountRadiator));

    public static readonly DependencyProperty IdentitySecondaryTextProperty =
        DependencyProperty.Register("IdentitySecondaryText",
                                    typeof(string),
                                    typeof(AccountRadiator));

    /// <summary>
    /// The default BitmapImage is created once, when the class is first used, from a pack URI into
    /// this assembly's resources, and every instance that never sets ProfileImage shares that one
    /// image.
    /// </summary>
    public static readonly DependencyProperty ProfileImageProperty =
        DependencyProperty.Register("ProfileImage",
                                    typeof(ImageSource),
                                    typeof(AccountRadiator),
                                    new(new BitmapImage(new("pack://application:,,,/WPFCommonControls;component/Resources/default-user.png"))));

    /// <summary>
    /// No default is registered here, so the value would stay null if the constructor did not
    /// assign one.
    /// </summary>
    public static readonly DependencyProperty LicenseMaintenanceInfoProperty =
        DependencyProperty.Register("LicenseMaintenanceInfo",
                                    typeof(ObservableCollection<string>),
                                    typeof(AccountRadiator));

    public static readonly DependencyProperty LearnMoreCommandProperty =
        DependencyProperty.Register("LearnMoreCommand",
                                    typeof(ICommand),
                                    typeof(AccountRadiator));
    #endregion
    #region Properties

    /// <summary>
    /// These wrappers only forward to GetValue and SetValue; XAML and bindings write the dependency
    /// properties directly and skip the wrappers, so logic added to a setter would not run for
    /// them.
    /// </summary>
    public bool IsSignedIn { get { return (bool)GetValue(IsSignedInProperty); } set { SetValue(IsSignedInProperty, value); } }
    public string IdentityPrimaryText { get { return (string)GetValue(IdentityPrimaryTextProperty); } set { SetValue(IdentityPrimaryTextProperty, value); } }
    public string IdentitySecondaryText { get { return (string)GetValue(IdentitySecondaryTextProperty); } set { SetValue(IdentitySecondaryTextProperty, value); } }
    public ImageSource ProfileImage { get { return (ImageSource)GetValue(ProfileImageProperty); } set { SetValue(ProfileImageProperty, value); } }
    public ObservableCollection<string> LicenseMaintenanceInfo { get { return (ObservableCollection<string>)GetValue(LicenseMaintenanceInfoProperty); } set { SetValue(LicenseMaintenanceInfoProperty, value); } }
    public ICommand LearnMoreCommand { get { return (ICommand)GetValue(LearnMoreCommandProperty); } set { SetValue(LearnMoreCommandProperty, value); } }
    #endregion

    public AccountRadiator()
	{
        // A metadata default would be a single collection shared by every instance, so one is
        // created per control here, before InitializeComponent, so the loaded content finds a
        // collection on its first read.
        LicenseMaintenanceInfo = new();

        InitializeComponent();
    }
}
