namespace SnagitCommonDotNetRes
{
    using System.Resources;

    /// <summary>Strings of SnagitCommonDotNetRes.resx.</summary>
    public class Resources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("SnagitCommonDotNetRes.Resources", typeof(Resources).Assembly));

        public static string AboutBetaVersion => ResourceManager.GetString("AboutBetaVersion");

        public static string AboutDlgLicensedCopyMessage => ResourceManager.GetString("AboutDlgLicensedCopyMessage");

        public static string AboutMultiUserLicense => ResourceManager.GetString("AboutMultiUserLicense");

        public static string AboutUnregisterdVersion => ResourceManager.GetString("AboutUnregisterdVersion");

        public static string AutoTrimText => ResourceManager.GetString("AutoTrimText");

        public static string BorderButtonText => ResourceManager.GetString("BorderButtonText");

        public static string BorderButtonTextDescription => ResourceManager.GetString("BorderButtonTextDescription");

        public static string Cancel => ResourceManager.GetString("Cancel");

        public static string CaptionText => ResourceManager.GetString("CaptionText");

        public static string CaptionTextDescription => ResourceManager.GetString("CaptionTextDescription");

        public static string ColorAdjustmentButtonText => ResourceManager.GetString("ColorAdjustmentButtonText");

        public static string ColorAdjustmentButtonTextDescription => ResourceManager.GetString("ColorAdjustmentButtonTextDescription");

        public static string ColorReplacementButtonText => ResourceManager.GetString("ColorReplacementButtonText");

        public static string ColorReplacementButtonTextDescription => ResourceManager.GetString("ColorReplacementButtonTextDescription");

        public static string CombineModifierAndKeyChar => ResourceManager.GetString("CombineModifierAndKeyChar");

        public static string DeleteHotKeyText => ResourceManager.GetString("DeleteHotKeyText");

        public static string DirectionBottom => ResourceManager.GetString("DirectionBottom");

        public static string DirectionBottomLeft => ResourceManager.GetString("DirectionBottomLeft");

        public static string DirectionBottomRight => ResourceManager.GetString("DirectionBottomRight");

        public static string DirectionCenter => ResourceManager.GetString("DirectionCenter");

        public static string DirectionLeft => ResourceManager.GetString("DirectionLeft");

        public static string DirectionRight => ResourceManager.GetString("DirectionRight");

        public static string DirectionTop => ResourceManager.GetString("DirectionTop");

        public static string DirectionTopLeft => ResourceManager.GetString("DirectionTopLeft");

        public static string DirectionTopRight => ResourceManager.GetString("DirectionTopRight");

        public static string DivideHotKeyText => ResourceManager.GetString("DivideHotKeyText");

        public static string EdgeTypeBevelText => ResourceManager.GetString("EdgeTypeBevelText");

        public static string EdgeTypeFadeText => ResourceManager.GetString("EdgeTypeFadeText");

        public static string EdgeTypeSawText => ResourceManager.GetString("EdgeTypeSawText");

        public static string EdgeTypeSharktoothText => ResourceManager.GetString("EdgeTypeSharktoothText");

        public static string EdgeTypeTornText => ResourceManager.GetString("EdgeTypeTornText");

        public static string EdgeTypeWaveText => ResourceManager.GetString("EdgeTypeWaveText");

        public static string EdgesButtonText => ResourceManager.GetString("EdgesButtonText");

        public static string EdgesButtonTextDescription => ResourceManager.GetString("EdgesButtonTextDescription");

        public static string EndHotKeyText => ResourceManager.GetString("EndHotKeyText");

        public static string FiltersButtonText => ResourceManager.GetString("FiltersButtonText");

        public static string FiltersButtonTextDescription => ResourceManager.GetString("FiltersButtonTextDescription");

        public static string FontComboAllFonts => ResourceManager.GetString("FontComboAllFonts");

        public static string FontComboRecentFonts => ResourceManager.GetString("FontComboRecentFonts");

        public static string GrayscaleFilterText => ResourceManager.GetString("GrayscaleFilterText");

        public static string HomeHotKeyText => ResourceManager.GetString("HomeHotKeyText");

        public static string IDS_License_Exit => ResourceManager.GetString("IDS_License_Exit");

        public static string IDS_License_Register => ResourceManager.GetString("IDS_License_Register");

        public static string IDS_License_Save_As_Filter => ResourceManager.GetString("IDS_License_Save_As_Filter");

        public static string IDS_Licensing_OfflineActivation_Url => ResourceManager.GetString("IDS_Licensing_OfflineActivation_Url");

        public static string IDS_Licensing_OfflineDeactivation_Url => ResourceManager.GetString("IDS_Licensing_OfflineDeactivation_Url");

        public static string ImageResolutionText => ResourceManager.GetString("ImageResolutionText");

        public static string ImageResolutionTextDescription => ResourceManager.GetString("ImageResolutionTextDescription");

        public static string ImageScaleText => ResourceManager.GetString("ImageScaleText");

        public static string ImageScaleTextDescription => ResourceManager.GetString("ImageScaleTextDescription");

        public static string ImageScaleToHeightText => ResourceManager.GetString("ImageScaleToHeightText");

        public static string ImageScaleToWidthText => ResourceManager.GetString("ImageScaleToWidthText");

        public static string InsertHotKeyText => ResourceManager.GetString("InsertHotKeyText");

        public static string InvertFilterText => ResourceManager.GetString("InvertFilterText");

        public static string MinusHotKeyText => ResourceManager.GetString("MinusHotKeyText");

        public static string ModifierKeyAlt => ResourceManager.GetString("ModifierKeyAlt");

        public static string ModifierKeyControl => ResourceManager.GetString("ModifierKeyControl");

        public static string ModifierKeyShift => ResourceManager.GetString("ModifierKeyShift");

        public static string MonochromeFilterText => ResourceManager.GetString("MonochromeFilterText");

        public static string MsgAboutDialogCredits => ResourceManager.GetString("MsgAboutDialogCredits");

        public static string MsgAboutDialogCreditsTitle => ResourceManager.GetString("MsgAboutDialogCreditsTitle");

        public static string MsgInvalidPlugin => ResourceManager.GetString("MsgInvalidPlugin");

        public static string MsgInvalidPluginTitle => ResourceManager.GetString("MsgInvalidPluginTitle");

        public static string MsgLicenseDeactivationConfirmation => ResourceManager.GetString("MsgLicenseDeactivationConfirmation");

        public static string MsgLicenseDeactivationConfirmationTitle => ResourceManager.GetString("MsgLicenseDeactivationConfirmationTitle");

        public static string MsgLicenseOfflineActivationCancelConfirmation => ResourceManager.GetString("MsgLicenseOfflineActivationCancelConfirmation");

        public static string MsgLicenseOfflineActivationCancelConfirmationTitle => ResourceManager.GetString("MsgLicenseOfflineActivationCancelConfirmationTitle");

        public static string MsgLicenseSaveAsError => ResourceManager.GetString("MsgLicenseSaveAsError");

        public static string MsgLicenseSaveAsErrorTitle => ResourceManager.GetString("MsgLicenseSaveAsErrorTitle");

        public static string MsgNoPermissionToInstallPlugin => ResourceManager.GetString("MsgNoPermissionToInstallPlugin");

        public static string MsgNoPermissionToInstallPluginTitle => ResourceManager.GetString("MsgNoPermissionToInstallPluginTitle");

        public static string MsgOldPlugin => ResourceManager.GetString("MsgOldPlugin");

        public static string MsgOldPluginTitle => ResourceManager.GetString("MsgOldPluginTitle");

        public static string MsgPluginNotSigned => ResourceManager.GetString("MsgPluginNotSigned");

        public static string MsgPluginNotSignedTitle => ResourceManager.GetString("MsgPluginNotSignedTitle");

        public static string MsgPluginOutputErrorTitle => ResourceManager.GetString("MsgPluginOutputErrorTitle");

        public static string MsgPluginUpdateError => ResourceManager.GetString("MsgPluginUpdateError");

        public static string MsgPluginUpdateErrorTitle => ResourceManager.GetString("MsgPluginUpdateErrorTitle");

        public static string MsgTooNewPlugin => ResourceManager.GetString("MsgTooNewPlugin");

        public static string MsgTooNewPluginTitle => ResourceManager.GetString("MsgTooNewPluginTitle");

        public static string MsgTooOldPlugin => ResourceManager.GetString("MsgTooOldPlugin");

        public static string MsgTooOldPluginTitle => ResourceManager.GetString("MsgTooOldPluginTitle");

        public static string MsgTrialSetupCancelled => ResourceManager.GetString("MsgTrialSetupCancelled");

        public static string MsgTrialSetupCancelledTitle => ResourceManager.GetString("MsgTrialSetupCancelledTitle");

        public static string No => ResourceManager.GetString("No");

        public static string Ok => ResourceManager.GetString("Ok");

        public static string OptionsOutputsUninstallPrompt => ResourceManager.GetString("OptionsOutputsUninstallPrompt");

        public static string OutputInstalledWindowTitle => ResourceManager.GetString("OutputInstalledWindowTitle");

        public static string OutputNoneTitle => ResourceManager.GetString("OutputNoneTitle");

        public static string OutputProgressBarBody => ResourceManager.GetString("OutputProgressBarBody");

        public static string OutputProgressBarTitle => ResourceManager.GetString("OutputProgressBarTitle");

        public static string OutputUpdateRestartLater => ResourceManager.GetString("OutputUpdateRestartLater");

        public static string OutputUpdateWindowDescription => ResourceManager.GetString("OutputUpdateWindowDescription");

        public static string OutputUpdateWindowTitle => ResourceManager.GetString("OutputUpdateWindowTitle");

        public static string PageCurlButtonText => ResourceManager.GetString("PageCurlButtonText");

        public static string PageCurlButtonTextDescription => ResourceManager.GetString("PageCurlButtonTextDescription");

        public static string PageDownHotKeyText => ResourceManager.GetString("PageDownHotKeyText");

        public static string PageUpHotKeyText => ResourceManager.GetString("PageUpHotKeyText");

        public static string PerspectiveButtonText => ResourceManager.GetString("PerspectiveButtonText");

        public static string PerspectiveButtonTextDescription => ResourceManager.GetString("PerspectiveButtonTextDescription");

        public static string PlusHotKeyText => ResourceManager.GetString("PlusHotKeyText");

        public static string PrintScreenHotKeyText => ResourceManager.GetString("PrintScreenHotKeyText");

        public static string ProgramOutputImageReady => ResourceManager.GetString("ProgramOutputImageReady");

        public static string ProgramOutputJascPaintShopPro => ResourceManager.GetString("ProgramOutputJascPaintShopPro");

        public static string ProgramOutputPaint => ResourceManager.GetString("ProgramOutputPaint");

        public static string ProgramOutputPaintShopPro => ResourceManager.GetString("ProgramOutputPaintShopPro");

        public static string ProgramOutputPhotoshop => ResourceManager.GetString("ProgramOutputPhotoshop");

        public static string ProgramOutputWinMediaPlayer => ResourceManager.GetString("ProgramOutputWinMediaPlayer");

        public static string QuickEffectToolTipBorder => ResourceManager.GetString("QuickEffectToolTipBorder");

        public static string QuickEffectToolTipEdge => ResourceManager.GetString("QuickEffectToolTipEdge");

        public static string QuickEffectToolTipPageCurl => ResourceManager.GetString("QuickEffectToolTipPageCurl");

        public static string QuickEffectToolTipPerspective => ResourceManager.GetString("QuickEffectToolTipPerspective");

        public static string QuickEffectToolTipShadow => ResourceManager.GetString("QuickEffectToolTipShadow");

        public static string QuickEffectToolTipShear => ResourceManager.GetString("QuickEffectToolTipShear");

        public static string RotateImage => ResourceManager.GetString("RotateImage");

        public static string RotateImageDescription => ResourceManager.GetString("RotateImageDescription");

        public static string ShadowButtonText => ResourceManager.GetString("ShadowButtonText");

        public static string ShadowButtonTextDescription => ResourceManager.GetString("ShadowButtonTextDescription");

        public static string SpotlightMagnifyButtonText => ResourceManager.GetString("SpotlightMagnifyButtonText");

        public static string SpotlightMagnifyButtonTextDescription => ResourceManager.GetString("SpotlightMagnifyButtonTextDescription");

        public static string ToolNone => ResourceManager.GetString("ToolNone");

        public static string TrimText => ResourceManager.GetString("TrimText");

        public static string TrimTextDescription => ResourceManager.GetString("TrimTextDescription");

        public static string WatermarkButtonText => ResourceManager.GetString("WatermarkButtonText");

        public static string WatermarkButtonTextDescription => ResourceManager.GetString("WatermarkButtonTextDescription");

        public static string Yes => ResourceManager.GetString("Yes");
    }
}
