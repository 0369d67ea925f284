/*
 * Boolean settings stored as registry DWords. A ConfigItem attribute ties each member to a value
 * name, a declared default, a hive (HKLM for machine-wide, HKCU for per-user) and the
 * SnagitVersion key path. Callers read and write them through IRegistryConfig.GetValue and
 * SetValue with a member of this enum. Members with a summary name their hive in parentheses.
 * DataStoreNoMoveHKLM and DataStoreNoMoveHKCU share one value name and differ only in hive, so the
 * two are stored separately.
 */
using Microsoft.Win32;
using System.Linq;

namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// Every entry uses RegistryValueKind.DWord and RegistryKeyPath.SnagitVersion, and every entry
    /// passes false as the last attribute argument. The members have no explicit numbers, so
    /// inserting one mid-list shifts the integer values of all members after it.
    /// </summary>
    public enum BoolItem
    {
        /// <summary>
        /// (MACHINE) Should Snagit allow tracking system audio. (Set to false to disable WinTech audio driver)
        /// </summary>
        [ConfigItem("AllowSystemAudio", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowSystemAudio,

        /// <summary>
        /// (MACHINE) AllowOutputManager
        /// </summary>
        [ConfigItem("AllowOutputManager", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowOutputManager,

        /// <summary>
        /// (MACHINE) AllowTUDI
        /// </summary>
        [ConfigItem("AllowTUDI", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowTUDI,

        /// <summary>
        /// (MACHINE) Determines if the app server is on.
        /// </summary>
        [ConfigItem("MobileAppServerEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        MobileAppServerEnabled,

        /// <summary>
        /// (MACHINE) Used to hide sharing history act & sign in.
        /// </summary>
        [ConfigItem("AllowIdentity", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowIdentity,

        /// <summary>
        /// (MACHINE) Used to hide Survey functionality.
        /// </summary>
        [ConfigItem("AllowSurvey", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowSurvey,

        /// <summary>
        /// (MACHINE) Used to disable online help functioanlity.
        /// </summary>
        [ConfigItem("AllowOnlineHelp", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowOnlineHelp,

        /// <summary>
        /// (MACHINE) Used to disable moving the data directory.
        /// </summary>
        [ConfigItem("DataStoreNoMove", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        DataStoreNoMoveHKLM,

        /// <summary>
        /// (USER) Used to disable moving the data directory.
        /// </summary>
        [ConfigItem("DataStoreNoMove", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        DataStoreNoMoveHKCU,

        /// <summary>
        /// (MACHINE) Used to put SNagit into star only license mode
        /// </summary>
        [ConfigItem("LectoraMode", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        LectoraMode,

        /// <summary>
        /// (MACHINE) Used to disable auto update in Snagit 21.3 and above
        /// </summary>
        [ConfigItem("NoAutoUpdateSupport", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        NoAutoUpdateSupport,

        /// <summary>
        /// (MACHINE) Used to disable registration dialog from showing up
        /// </summary>
        [ConfigItem("NoRegistrationDialogSupport", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        NoRegistrationDialogSupport,

        /// <summary>
        /// Per-user onboarding flag with a declared default of true, unlike most Onboarding
        /// entries, which default to false.
        /// </summary>
        [ConfigItem("OnboardingInstallSnagit", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingInstallSnagit,

        /// <summary>
        /// Per-user onboarding step flag, default false; the value name matches the member name.
        /// </summary>
        [ConfigItem("OnboardingCapture", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingCapture,

        /// <summary>
        /// Same shape as OnboardingCapture: per-user DWord, default false.
        /// </summary>
        [ConfigItem("OnboardingMarkup", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingMarkup,

        /// <summary>
        /// Per-user onboarding step flag, default false.
        /// </summary>
        [ConfigItem("OnboardingShare", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingShare,

        /// <summary>
        /// Per-user onboarding step flag, default false.
        /// </summary>
        [ConfigItem("OnboardingRecord", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingRecord,

        /// <summary>
        /// Per-user onboarding step flag, default false.
        /// </summary>
        [ConfigItem("OnboardingSimplify", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingSimplify,

        /// <summary>
        /// Per-user onboarding step flag, default false.
        /// </summary>
        [ConfigItem("OnboardingBuy", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingBuy,

        /// <summary>
        /// Declared default true, like OnboardingInstallSnagit; the other Onboarding flags default
        /// to false.
        /// </summary>
        [ConfigItem("OnboardingEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingEnabled,

        /// <summary>
        /// Per-user, default false; the value name matches the member exactly.
        /// </summary>
        [ConfigItem("OnboardingCompletedGettingStarted", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingCompletedGettingStarted,

        /// <summary>
        /// Per-user, default false; the value name matches the member exactly.
        /// </summary>
        [ConfigItem("OnboardingCompletedWhatsNew", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingCompletedWhatsNew,

        /// <summary>
        /// Per-user onboarding flag, default false.
        /// </summary>
        [ConfigItem("OnboardingCombineTemplates", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingCombineTemplates,

        /// <summary>
        /// Per-user onboarding flag, default false; a separate value from
        /// OnboardingVideoFromImagesStart below.
        /// </summary>
        [ConfigItem("OnboardingVideoFromImages", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingVideoFromImages,

        /// <summary>
        /// Per-user, default false; stored apart from OnboardingVideoFromImages, so setting one
        /// leaves the other untouched.
        /// </summary>
        [ConfigItem("OnboardingVideoFromImagesStart", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingVideoFromImagesStart,

        /// <summary>
        /// Per-user, default true.
        /// </summary>
        [ConfigItem("DisplayToolBarLabels", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        DisplayToolBarLabels,

        /// <summary>
        /// Per-user, default true; a Show-style flag.
        /// </summary>
        [ConfigItem("ShowAdvancedTooltips", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        ShowAdvancedTooltips,

        /// <summary>
        /// Hide-style flag defaulting to false, the opposite polarity from Show-style flags such as
        /// ShowAdvancedTooltips, which default to true.
        /// </summary>
        [ConfigItem("HideSaveToolThemeWarning", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        HideSaveToolThemeWarning,

        /// <summary>
        /// Per-user, default false; its value name starts with Panoramic rather than Onboarding.
        /// </summary>
        [ConfigItem("PanoramicOnboardingShown", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        PanoramicOnboardingShown,

        /// <summary>
        /// Show-style per-user flag, default true.
        /// </summary>
        [ConfigItem("ShowTranslationReviewDiscardWarning", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        ShowTranslationReviewDiscardWarning,

        /// <summary>
        /// Per-user, default false.
        /// </summary>
        [ConfigItem("DefaultOutputsInstalled", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        DefaultOutputsInstalled,

        /// <summary>
        /// The stored value name is EmbedImagesInEmail, not the member name; per-user, default
        /// true.
        /// </summary>
        [ConfigItem("EmbedImagesInEmail", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        EmailOutputOptionEmbedImages,

        /// <summary>
        /// Per-user, default true; the value name matches the member.
        /// </summary>
        [ConfigItem("ShowVideo1GbWarning", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        ShowVideo1GbWarning,

        /// <summary>
        /// Member EmailOutputOptionsUseHtml maps to the value name UseHTMLClipboard; per-user,
        /// default false.
        /// </summary>
        [ConfigItem("UseHTMLClipboard", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        EmailOutputOptionsUseHtml,

        /// <summary>
        /// Member ClipboardOutputOptionPreventTransparency maps to the value name
        /// PreventTransparentHTMLClipboard; default false.
        /// </summary>
        [ConfigItem("PreventTransparentHTMLClipboard", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        ClipboardOutputOptionPreventTransparency,

        /// <summary>
        /// Machine-wide under HKLM, default false; writing under HKLM normally needs administrative
        /// rights.
        /// </summary>
        [ConfigItem("ForceSoftwareRendering", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        ForceSoftwareRendering,

        /// <summary>
        /// Per-user, default true.
        /// </summary>
        [ConfigItem("CanvasSnappingEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        CanvasSnappingEnabled,

        /// <summary>
        /// Hide-style per-user flag, default false.
        /// </summary>
        [ConfigItem("HideSimplifyTurnOffWarning", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        HideSimplifyTurnOffWarning,

        /// <summary>
        /// Hide-style flag, default false; the value name shortens Change to Chg and must match
        /// exactly.
        /// </summary>
        [ConfigItem("HideSimplifyDetailChgWarning", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        HideSimplifyDetailChgWarning,

        /// <summary>
        /// Member SentProductKeyToRevulytics maps to the shorter value name SentProductKey;
        /// per-user, default false.
        /// </summary>
        [ConfigItem("SentProductKey", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        SentProductKeyToRevulytics,

        /// <summary>
        /// Per-user, default false; the value name matches the member.
        /// </summary>
        [ConfigItem("TrackMultiInputTouchEnabledSent", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        TrackMultiInputTouchEnabledSent,

        /// <summary>
        /// Machine-wide, default false, while AllowTUDI above defaults to true.
        /// </summary>
        [ConfigItem("ForceStopTUDI", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        ForceStopTUDI,

        /// <summary>
        /// Machine-wide, default true, like AllowSystemAudio.
        /// </summary>
        [ConfigItem("AllowDeviceAudio", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AllowDeviceAudio,

        /// <summary>
        /// Per-user onboarding flag, default false, listed apart from the earlier Onboarding group.
        /// </summary>
        [ConfigItem("OnboardingFavorites", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingFavorites,

        /// <summary>
        /// Per-user onboarding flag, default false.
        /// </summary>
        [ConfigItem("OnboardingThemes", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingThemes,

        /// <summary>
        /// Per-user onboarding flag, default false.
        /// </summary>
        [ConfigItem("OnboardingMagnify", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OnboardingMagnify,

        /// <summary>
        /// Per-user, default true.
        /// </summary>
        [ConfigItem("StartAsFirstRunTrialUser", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        StartAsFirstRunTrialUser,

        /// <summary>
        /// Per-user, default false; the upper-case WARP in the value name must match exactly.
        /// </summary>
        [ConfigItem("SentDrawingFallbackWARP", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        SentDrawingFallbackWARP,

        /// <summary>
        /// Last member; adding new members after it keeps the implicit integer values of the
        /// earlier members unchanged.
        /// </summary>
        [ConfigItem("OneClickEnabled", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        OneClickEnabled
    }
}
