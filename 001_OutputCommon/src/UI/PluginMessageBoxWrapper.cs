/*
 * Shows a modal plugin message box from any thread and returns the result it closed with. When
 * called off the UI thread, it calls itself again on the dispatcher and blocks until that call
 * finishes. Null or empty button texts and a null or empty link leave those parts out.
 */
using System.Windows;
using OutputCommon.DataTypes;

namespace OutputCommon.UI
{
	internal static class PluginMessageBoxWrapper
	{
		public static PluginDialogResult ShowModal(
			nint owner,
			string title,
			string header,
			string message,
			MessageBoxImageEnum image,
			string primaryButtonText,
			string secondaryButtonText = null,
			string thirdButtonText = null, 
			string hyperlinkUrl = null)
		{
			if (!Application.Current.CheckAccess())
			{
				return Application.Current.Dispatcher.Invoke(
					() => ShowModal(owner, title, header, message, image, primaryButtonText, secondaryButtonText, thirdButtonText, hyperlinkUrl));
			}
			
			return PluginDialog.ShowPluginDialog(new MessageBoxContent(new MessageBoxViewModel(title, header, message, image, primaryButtonText, secondaryButtonText, thirdButtonText, hyperlinkUrl)), owner);
		}
	}
}
