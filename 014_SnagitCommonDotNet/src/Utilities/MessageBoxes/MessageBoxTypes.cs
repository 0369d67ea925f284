namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum MessageBoxCategory
    {
        Uncategorized,
        About,
        Outputs,
        Licensing,
        Survey
    }

    public enum CustomMessageBoxIconType
    {
        None,
        Information,
        Warning,
        Error,
        Question
    }

    public enum MessageBoxResponse
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public class ShowMessageResult
    {
        public MessageBoxResponse MessageBoxResponse { get; set; }

        public bool DontShowAgain { get; set; }
    }

    public enum ContextualMessageBoxType
    {
        PluginNotSigned,
        PluginOutputError
    }

    /// <summary>Each message's category and resource keys (Msg{name}Title, Msg{name}).</summary>
    public enum MessageBoxType
    {
        [MessageBoxDescription(MessageBoxCategory.About, "MsgAboutDialogCreditsTitle", "MsgAboutDialogCredits")]
        AboutDialogCredits,
        [MessageBoxDescription(MessageBoxCategory.Outputs, "MsgOldPluginTitle", "MsgOldPlugin")]
        OldPlugin,
        [MessageBoxDescription(MessageBoxCategory.Outputs, "MsgInvalidPluginTitle", "MsgInvalidPlugin")]
        InvalidPlugin,
        [MessageBoxDescription(MessageBoxCategory.Outputs, "MsgTooNewPluginTitle", "MsgTooNewPlugin")]
        TooNewPlugin,
        [MessageBoxDescription(MessageBoxCategory.Outputs, "MsgTooOldPluginTitle", "MsgTooOldPlugin")]
        TooOldPlugin,
        [MessageBoxDescription(MessageBoxCategory.Outputs, "MsgNoPermissionToInstallPluginTitle", "MsgNoPermissionToInstallPlugin")]
        NoPermissionToInstallPlugin,
        [MessageBoxDescription(MessageBoxCategory.Outputs, "MsgPluginUpdateErrorTitle", "MsgPluginUpdateError")]
        PluginUpdateError,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "MsgLicenseSaveAsErrorTitle", "MsgLicenseSaveAsError")]
        LicenseSaveAsError,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "MsgLicenseOfflineActivationCancelConfirmationTitle", "MsgLicenseOfflineActivationCancelConfirmation")]
        LicenseOfflineActivationCancelConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "MsgLicenseDeactivationConfirmationTitle", "MsgLicenseDeactivationConfirmation")]
        LicenseDeactivationConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Survey, "MsgTrialSetupCancelledTitle", "MsgTrialSetupCancelled")]
        TrialSetupCancelled
    }

    public interface IMessageBoxFactory
    {
        ShowMessageResult ShowMessageBox(MessageBoxType type, bool showDontShowAgain);

        ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType type, string context);
    }

    public interface IMessageBoxFactoryInterop
    {
        ShowMessageResult ShowMessageBox(MessageBoxType type, bool showDontShowAgain);

        ShowMessageResult ShowOkMessageBox(string message, string title, CustomMessageBoxIconType iconType);
    }
}
