using System.Collections.Generic;
using System.Linq;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>Builds the product's message boxes from their resource texts and shows them over the host window.</summary>
    public class MessageBoxFactory : IMessageBoxFactory, IMessageBoxFactoryInterop
    {
        private static readonly MessageBoxResponse[] Ok = { MessageBoxResponse.OK };
        private static readonly MessageBoxResponse[] OkCancel = { MessageBoxResponse.OK, MessageBoxResponse.Cancel };
        private static readonly MessageBoxResponse[] YesNo = { MessageBoxResponse.Yes, MessageBoxResponse.No };

        private static readonly Dictionary<MessageBoxType, (CustomMessageBoxIconType Icon, MessageBoxResponse[] Buttons)> Layouts =
            new Dictionary<MessageBoxType, (CustomMessageBoxIconType, MessageBoxResponse[])>
            {
                [MessageBoxType.AboutDialogCredits] = (CustomMessageBoxIconType.None, Ok),
                [MessageBoxType.OldPlugin] = (CustomMessageBoxIconType.Warning, Ok),
                [MessageBoxType.InvalidPlugin] = (CustomMessageBoxIconType.Error, Ok),
                [MessageBoxType.TooNewPlugin] = (CustomMessageBoxIconType.Warning, Ok),
                [MessageBoxType.TooOldPlugin] = (CustomMessageBoxIconType.Warning, Ok),
                [MessageBoxType.NoPermissionToInstallPlugin] = (CustomMessageBoxIconType.Error, Ok),
                [MessageBoxType.PluginUpdateError] = (CustomMessageBoxIconType.Error, Ok),
                [MessageBoxType.LicenseSaveAsError] = (CustomMessageBoxIconType.Error, Ok),
                [MessageBoxType.LicenseOfflineActivationCancelConfirmation] = (CustomMessageBoxIconType.Question, OkCancel),
                [MessageBoxType.LicenseDeactivationConfirmation] = (CustomMessageBoxIconType.Question, YesNo),
                [MessageBoxType.TrialSetupCancelled] = (CustomMessageBoxIconType.Question, YesNo),
            };

        public ShowMessageResult ShowMessageBox(MessageBoxType type, bool showDontShowAgain)
        {
            var layout = Layouts[type];
            return Show(Resources.ResourceManager.GetString($"Msg{type}"), Resources.ResourceManager.GetString($"Msg{type}Title"), layout.Icon, layout.Buttons, showDontShowAgain);
        }

        public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType type, string context)
        {
            switch (type)
            {
                case ContextualMessageBoxType.PluginNotSigned:
                    return Show(string.Format(Resources.MsgPluginNotSigned, context), Resources.MsgPluginNotSignedTitle, CustomMessageBoxIconType.Warning, OkCancel, false);
                default:
                    return Show(context, Resources.MsgPluginOutputErrorTitle, CustomMessageBoxIconType.Error, Ok, false);
            }
        }

        public ShowMessageResult ShowOkMessageBox(string message, string title, CustomMessageBoxIconType iconType)
        {
            return Show(message, title, iconType, Ok, false);
        }

        private static ShowMessageResult Show(string message, string title, CustomMessageBoxIconType icon, MessageBoxResponse[] buttons, bool showDontShowAgain)
        {
            var box = new CustomMessageBox(message, title, null, icon) { EnableDontShowAgainCheck = showDontShowAgain };
            foreach (var button in buttons)
            {
                var isCancel = button == buttons.Last() && buttons.Length > 1;
                box.AddButton(ButtonText(button), (uint)button, isCancel || buttons.Length == 1, button == buttons.First());
            }

            var response = (MessageBoxResponse)box.ShowDialog();
            return new ShowMessageResult
            {
                MessageBoxResponse = response == MessageBoxResponse.None ? buttons.Last() : response,
                DontShowAgain = box.DontShowAgainChecked
            };
        }

        private static string ButtonText(MessageBoxResponse button)
        {
            switch (button)
            {
                case MessageBoxResponse.Yes:
                    return Resources.Yes;
                case MessageBoxResponse.No:
                    return Resources.No;
                case MessageBoxResponse.Cancel:
                    return Resources.Cancel;
                default:
                    return Resources.Ok;
            }
        }
    }
}
