namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum MessageBoxCategory
    {
        Uncategorized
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

    /// <summary>Each message's texts are the resources Msg{name}Title and Msg{name}.</summary>
    public enum MessageBoxType
    {
        AboutDialogCredits,
        OldPlugin,
        InvalidPlugin,
        TooNewPlugin,
        TooOldPlugin,
        NoPermissionToInstallPlugin,
        PluginUpdateError,
        LicenseSaveAsError,
        LicenseOfflineActivationCancelConfirmation,
        LicenseDeactivationConfirmation,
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
