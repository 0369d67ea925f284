using Microsoft.Win32;
using SnagitCommonDotNet.CyroTro;

namespace SnagitCommonDotNet.Registry
{
    public enum IntItem
    {
        /// <summary>
        /// (USER) Number of times the user as opened the quick start gallery.
        /// </summary>
        [ConfigItem("OnboardingOpenedCount", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingOpenedCount,

        /// <summary>
        /// (USER) The last type of document opened by the user.
        /// </summary>
        [ConfigItem("LastOpenDocType", RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        LastOpenDocumentType,

        /// <summary>
        /// (USER) The height of the quick effects gallery. This is to remember the user's manually resized height.
        /// </summary>
        [ConfigItem("QuickEffectsGalleryHeight", RegistryValueKind.DWord, 132, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        QuickEffectsGalleryHeight,

        /// <summary>
        /// (USER) The position of the capture window in Snagit.
        /// </summary>
        [ConfigItem("CaptureWindowPosX", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        CaptureWindowPosX,

        /// <summary>
        /// (USER) The position of the capture window in Snagit.
        /// </summary>
        [ConfigItem("CaptureWindowPosY", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        CaptureWindowPosY,

        /// <summary>
        /// (USER) A count of the number of "Captures" the user has done with Snagit.  This is used to show a user survey.
        /// </summary>
        [ConfigItem("CaptureCount", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, true)]
        CaptureCount,

        /// <summary>
        /// (USER) The height of the quick styles gallery. This is to remember the user's manually resized height.
        /// </summary>
        [ConfigItem("QuickStylesHeight", RegistryValueKind.DWord, 253, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        QuickStylesHeight,

        /// <summary>
        /// (USER) The height of ocr output.
        /// </summary>
        [ConfigItem("OcrResultHeight", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OcrResultHeight,

        /// <summary>
        /// (USER) The width of ocr output.
        /// </summary>
        [ConfigItem("OcrResultWidth", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OcrResultWidth,

        /// <summary>
        /// (USER) Represents the priority the user has selected for notifications (0: no preference was selected, 1: toast only, 2: combined). 
        /// </summary>
        [ConfigItem("InAppNotificationBannerPreference", RegistryValueKind.DWord, 2, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        InAppNotificationBannerPreference,

        /// <summary>
        /// (USER) Represents if user opted into the TUDI application.
        ///  1 - Show Dialog
        ///  2 - Opted - In
        /// </summary>
        [ConfigItem("TUDIOptedIn", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        TUDIOptedIn,

        /// <summary>
        /// The number of times the hint has been shown to the user. We'll only show it 3 times to the user.
        /// </summary>
        [ConfigItem("DropZoneHintShown", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        DropZoneHintShown,

        /// <summary>
        /// The SOLVOFEN server for authentication
        /// </summary>
        [ConfigItem("SolvofenServer", RegistryValueKind.DWord, 2, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        SolvofenServer,

        /// <summary>
        /// The tray thumbnail size
        /// </summary>
        [ConfigItem("TrayThumbnailSize", RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        TrayThumbnailSize,

        /// <summary>
        /// The server environment you want to point and make calls to.  Valid choices in the CyroTro library.
        /// </summary>
        [ConfigItem("ServerEnvironment", RegistryValueKind.DWord, CyroTro.ServerEnvironment.Live, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        ServerEnvironment,

        /// <summary>
        /// The max number of items in the desired tray
        /// </summary>
        [ConfigItem("TrayMaxItemCount", RegistryValueKind.DWord, 25, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        TrayMaxItemCount,

        /// <summary>
        /// The UI theme to use with Snagit.  Valid values are defined in UiTheme.  Should only be LIGHT or DARK
        /// </summary>
        [ConfigItem("UITheme", RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        UITheme
    }
}
