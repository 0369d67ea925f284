/*
 * Holds the shared names and values that the bootstrapper pages, the bundle and the ExtraSteps
 * executable use to agree on variables, MSI properties, feature and package ids and product codes.
 * Most members are string constants, so a change here affects every reader that was built with it.
 * In the ExtraSteps executable, Main compares the ExtraStepsState argument against
 * ExtraStepsInstallState. Only on a match does it walk the list of older product codes. It runs
 * msiexec /X for each one that is still registered and passes ProductCode as UPGRADINGPRODUCTCODE.
 */
namespace SnagitBA
{
    /// <summary>
    /// Defines constants used in ExtraSteps and Snagit BA projects.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Relative path with no drive or root, so it needs a base folder before it can be used as
        /// an install location.
        /// </summary>
        public const string DEFAULT_INSTALL_DIRECTORY = @"ObsaDex\Snagit 2021";

        #region MainPage Variables
        /// <summary>
        /// Each page constant's value is identical to its own name, so the value itself is the
        /// variable key; renaming the value changes the variable every page reads and writes.
        /// </summary>
        public const string MainPage_InstallVisible = "MainPage_InstallVisible";
        public const string MainPage_ModifyRepairUninstallVisible = "MainPage_ModifyRepairUninstallVisible";
        public const string MainPage_ProgressVisible = "MainPage_ProgressVisible";
        public const string MainPage_SnagitIsRunningVisible = "MainPage_SnagitIsRunningVisible";
        public const string MainPage_ErrorVisible = "MainPage_ErrorVisible";
        public const string MainPage_FinishedVisible = "MainPage_FinishedVisible";
        #endregion

        #region Install Variables
        public const string Install_InstallPanelVisible = "Install_InstallPanelVisible";
        public const string Install_OptionsPanelVisible = "Install_OptionsPanelVisible";
        #endregion

        #region ModifyRepairUninstall Variables
        public const string ModifyRepairUninstall_MainPageVisible = "ModifyRepairUninstall_MainPageVisible";
        public const string ModifyRepairUninstall_RemovePageVisible = "ModifyRepairUninstall_RemovePageVisible";
        public const string ModifyRepairUninstall_ModifyPageVisible = "ModifyRepairUninstall_ModifyPageVisible";
        #endregion
        #region Variables used by multiple pages
        /// <summary>
        /// A single variable shared across pages, so every page that shows or edits the install
        /// folder reads and writes this same name.
        /// </summary>
        public const string INSTALLDIR = "INSTALLDIR";
        #endregion
        #region Bundle variables mapping directly to MSI public properties, shared between our page and the WiX UX
        /// <summary>
        /// These values are the MSI public property names themselves, and MSI treats only
        /// all-uppercase property names as public, so their casing must stay as it is.
        /// </summary>
        public const string SOLVOFEN_START_NOW = "SOLVOFEN_START_NOW";
        public const string SOLVOFEN_DESKTOP_LINK = "SOLVOFEN_DESKTOP_LINK";
        public const string SOLVOFEN_START_AUTO = "SOLVOFEN_START_AUTO";
        public const string SOLVOFEN_DATA_STORE = "SOLVOFEN_DATA_STORE";
        public const string SOLVOFEN_TUDI_OPTIN = "SOLVOFEN_TUDI_OPTIN";
        #endregion

        #region Variables internal to the bootstrapper
        /// <summary>
        /// Holds one of the InternalState values below.
        /// </summary>
        public const string SOLVOFEN_BOOTSTRAPPER_INTERNAL_STATE = "SOLVOFEN_BOOTSTRAPPER_INTERNAL_STATE";

        #region Internal state values
        /// <summary>
        /// The possible contents of SOLVOFEN_BOOTSTRAPPER_INTERNAL_STATE; each is an ordinary
        /// string, so readers compare it as text.
        /// </summary>
        public const string InternalState_Install = "Install";
        public const string InternalState_Uninstall = "Uninstall";
        public const string InternalState_Modify = "Modify";
        public const string InternalState_Repair = "Repair";
        public const string InternalState_Cancel = "Cancel";
        #endregion
        #endregion
        #region Values mapping to MSI feature states
        /// <summary>
        /// Variable names that carry the requested state of each MSI feature, one per accessory or
        /// component.
        /// </summary>
        public const string SOLVOFEN_FEATURE_PRINTER = "SOLVOFEN_FEATURE_PRINTER";
        public const string SOLVOFEN_FEATURE_EXPLORERMENU = "SOLVOFEN_FEATURE_EXPLORERMENU";
        public const string SOLVOFEN_FEATURE_WORDACCESSORY = "SOLVOFEN_FEATURE_WORDACCESSORY";
        public const string SOLVOFEN_FEATURE_EXCELACCESSORY = "SOLVOFEN_FEATURE_EXCELACCESSORY";
        public const string SOLVOFEN_FEATURE_POWERPOINTACCESSORY = "SOLVOFEN_FEATURE_POWERPOINTACCESSORY";
        public const string SOLVOFEN_FEATURE_SCREENCASTACCESSORY = "SOLVOFEN_FEATURE_SCREENCASTACCESSORY";
        public const string SOLVOFEN_FEATURE_CAMTASIASTUDIOACCESSORY = "SOLVOFEN_FEATURE_CAMTASIASTUDIOACCESSORY";
        public const string SOLVOFEN_FEATURE_YOUTUBEACCESSORY = "SOLVOFEN_FEATURE_YOUTUBEACCESSORY";
        public const string SOLVOFEN_FEATURE_GOOGLEDRIVEACCESSORY = "SOLVOFEN_FEATURE_GOOGLEDRIVEACCESSORY";
        public const string SOLVOFEN_FEATURE_DROPBOXACCESSORY = "SOLVOFEN_FEATURE_DROPBOXACCESSORY";
        public const string SOLVOFEN_FEATURE_ONEDRIVEFORBUSINESSACCESSORY = "SOLVOFEN_FEATURE_ONEDRIVEFORBUSINESSACCESSORY";
        public const string SOLVOFEN_FEATURE_ONENOTEACCESSORY = "SOLVOFEN_FEATURE_ONENOTEACCESSORY";
        public const string SOLVOFEN_FEATURE_KNOWMIAACCESSORY = "SOLVOFEN_FEATURE_KNOWMIAACCESSORY";
        public const string SOLVOFEN_FEATURE_SLACKACCESSORY = "SOLVOFEN_FEATURE_SLACKACCESSORY";
        public const string SOLVOFEN_FEATURE_BOXACCESSORY = "SOLVOFEN_FEATURE_BOXACCESSORY";
        public const string SOLVOFEN_FEATURE_EVERNOTEACCESSORY = "SOLVOFEN_FEATURE_EVERNOTEACCESSORY";
        public const string SOLVOFEN_FEATURE_TWITTERACCESSORY = "SOLVOFEN_FEATURE_TWITTERACCESSORY";
        public const string SOLVOFEN_FEATURE_SHAREPOINTACCESSORY = "SOLVOFEN_FEATURE_SHAREPOINTACCESSORY";
        #endregion

        //MSI Feature / Component Group Names
        public const string Images = "Images";
        /// <summary>
        /// These values must match feature or component group ids in the MSI, and some differ from
        /// their constant names in spelling or casing, so match on the value, not the name.
        /// </summary>
        public const string SnagIt_Printer_Files = "SnagIt_Printer_Files";
        public const string SnagIt_Printer = "SnagIt_Printer";
        public const string Explorer_Menu_Extension = "Explorer_Menu_Extension";
        public const string Accessory_Word = "Accessory_Word";
        public const string Accessory_Excel = "Accessory_Excel";
        public const string Accessory_PowerPoint = "Accessory_PowerPoint";
        public const string Accessory_Screencast = "Accessory_Screeencast";
        public const string Accessory_CamtasiaStudio = "Accessory_CS";
        public const string Accessory_YouTube = "Accessory_Youtube";
        public const string Accessory_GoogleDrive = "Accessory_GoogleDrive";
        public const string Accessory_Dropbox = "Accessory_Dropbox";
        public const string Accessory_OneDriveForBusiness = "Accessory_OneDriveForBusiness";
        public const string Accessory_OneNote = "Accessory_OneNote";
        public const string Accessory_Knowmia = "Accessory_Knowmia";
        public const string Accessory_Slack = "Accessory_Slack";
        public const string Accessory_Box = "Accessory_Box";
        public const string Accessory_Evernote = "Accessory_Evernote";
        public const string Accessory_Twitter = "Accessory_Twitter";
        public const string Accessory_SharePoint = "Accessory_SharePoint";

        //ExtraSteps installer parameter names
        public const string UPGRADINGPRODUCTCODE = "UPGRADINGPRODUCTCODE";
        /// <summary>
        /// Name of an installer parameter, listed with UPGRADINGPRODUCTCODE and the ExtraSteps
        /// state names.
        /// </summary>
        public const string UPGRADE_1 = "UPGRADE_1";
        /// <summary>
        /// Main splits each argument on '=' and keeps only those that give exactly two parts, with
        /// this text as the exact key. An argument with a second '=' is dropped, and a repeated key
        /// makes Dictionary.Add throw.
        /// </summary>
        public const string ExtraStepsState = "ExtraStepsState";
        /// <summary>
        /// Only this value makes Main remove older versions. The uninstall and repair values, any
        /// other value, or a missing argument all make Main return 0 without doing anything.
        /// </summary>
        public const string ExtraStepsInstallState = "install";
        public const string ExtraStepsUninstallState = "uninstall";
        public const string ExtraStepsRepairState = "repair";

        //Package Ids from the bootstrapper manifest (Bundle.wxs)
        public static readonly string[] SnagitInstallerPackageId = new string[] { "SnagitInstallerX86", "SnagitInstallerX64" };
        /// <summary>
        /// Must match the .NET package id in the bundle manifest; unlike the constants around it,
        /// this is a writable static field.
        /// </summary>
        public static string DotNetPackageId = "NetFx46Redist";

        //Variables used to control .NET prerequisite installation
        public const string FORCE_DOTNET_ALREADY_INSTALLED = "FORCE_DOTNET_ALREADY_INSTALLED";

        //Bootstrapper variables
        public const string ProgramFiles6432Folder = "ProgramFiles6432Folder";

        #region Snagit Product Codes
        /// <summary>
        /// Passed as UPGRADINGPRODUCTCODE on every msiexec /X command line that ExtraSteps runs to
        /// remove an older version.
        /// </summary>
        public const string ProductCode = "{BBDDFFC3-0A65-464C-8B7F-02041D73962D}";
        /// <summary>
        /// Codes of older versions, listed in the same order as the detection array. Each is looked
        /// up under the Uninstall registry key, in the 64-bit view first and then the 32-bit view
        /// on a 64-bit OS, and is uninstalled only if an UninstallString value exists there. A
        /// failed uninstall does not stop the rest, but it makes Main return 1.
        /// </summary>
        public const string ProductCode21_4_6 = "{D1F0EABC-806D-4672-B863-267555EA50F8}";
        public const string ProductCode21_4_5 = "{E8E6682E-1EEF-4F54-8A54-C93C2E7828CF}";
        public const string ProductCode21_4_4 = "{7198AFE3-C2C2-4D03-A2E4-5A8F6D7FE0BB}";
        public const string ProductCode21_4_3 = "{9F3DE599-BA5C-4640-B7D3-34A772B86885}";
        public const string ProductCode21_4_2 = "{5CE727CE-849F-4B60-A9A3-E8DDCA701F19}";
        public const string ProductCode21_4_1 = "{30AB01DD-002E-4552-A96D-8505E1B18C1C}";
        public const string ProductCode21_4_0 = "{2E3FF0E8-F970-4950-8B56-1CEC9000A5F6}";
        public const string ProductCode21_3_1 = "{02896CA1-1539-403C-B7CF-AD48E307FBEA}";
        public const string ProductCode21_3_0 = "{36C83D0E-7A05-4699-AF12-DEDB5C0BF321}";
        public const string ProductCode21_2_1 = "{18CF1664-3AC5-43BA-A730-520FE482DDB6}";
        public const string ProductCode21_2_0 = "{7409DD1E-1BE2-4441-93CB-5E03C5077293}";
        public const string ProductCode21_1_0 = "{E3D4BB1B-376B-462E-B076-10625433973A}";
        public const string ProductCode21_0_2 = "{D074E879-C67D-46A3-BE6B-F8699E9A535F}";
        public const string ProductCode21_0_1 = "{B151B3DA-2243-422E-A3B4-E62DABD2AF54}";
        public const string ProductCode21_0_0 = "{9BB68E74-728C-49E8-8129-047192FA8E96}";
        #endregion
    }
}
