/*
 * Shows the offline activation and deactivation dialogs over the parent window, passing the
 * message box factory to each dialog.
 */
using IdentityIntegration;
using IdentityIntegration.UI;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IdentityIntegration
{
	internal sealed class OfflineActivation : IOfflineActivation
	{
		public OfflineActivation(
			MessageBoxFactory messageBoxFactory,
			IParentWindowWrapper parentWindowWrapper,
			IRegistrationManager registrationManager)
		{
			_messageBoxFactory = messageBoxFactory;
			_parentWindowWrapper = parentWindowWrapper;
			_registrationManager = registrationManager;
		}

		public OfflineActivationDialogResult ShowOfflineActivationDialog(string activationCertificateRequest)
		{
			var result = new OfflineActivationDialogResult();
			// The dialog is created and shown inside the UI-thread callback. If that callback has
			// not run by the time of the return, result keeps its empty default.
			UtilityMethods.CallOnUIThread(() =>
			{
				var content = new OfflineActivationDialogContent(activationCertificateRequest, _messageBoxFactory);
				result = content.ShowDialog(_parentWindowWrapper.Handle);
			}, true);
			return result;
		}

		public bool ShowOfflineDeactivationDialog()
		{
			// The deactivation request is passed as a delegate, so the dialog fetches it when
			// needed. Unlike activation, this dialog is shown on the calling thread.
			var content = new OfflineDeactivationDialogContent(() => _registrationManager.GetDeactivationCertificateRequest(), _messageBoxFactory);
			return content.ShowDialog(_parentWindowWrapper.Handle);
		}

		private readonly IMessageBoxFactory _messageBoxFactory;
		private readonly IParentWindowWrapper _parentWindowWrapper;
		private readonly IRegistrationManager _registrationManager;
	}
}
