/*
 * Shows plugin dialog content in a modal window owned by a native window handle and returns the
 * result it closed with. The content's view model becomes the window's data context. A close
 * request from it records the result and then closes the window, and a foreground request
 * activates the window.
 */
using System.Windows;
using System.Windows.Interop;

namespace OutputCommon.UI
{
	internal partial class PluginDialog
	{
		public PluginDialogResult Result { get; private set; }

		public PluginDialog(PluginDialogContent content)
		{
			InitializeComponent();
			ViewModel = content.ViewModel;
			CommonPluginDialogContent.Content = content;
			ViewModel.RequestClose += OnPluginDialogClosed;
			ViewModel.RequestForeground += () => Activate();
		}

		public PluginDialogViewModel ViewModel
		{
			get => DataContext as PluginDialogViewModel;
			set => DataContext = value;
		}

		public static PluginDialogResult ShowPluginDialog(PluginDialogContent content, nint ownerHwnd)
		{
			if (!Application.Current.CheckAccess())
			{
				// Off the UI thread, this runs on the dispatcher and blocks until the dialog
				// closes.
				return Application.Current.Dispatcher.Invoke(() => ShowPluginDialog(content, ownerHwnd));
			}

			var dialog = new PluginDialog(content);
			new WindowInteropHelper(dialog).Owner = ownerHwnd;
			dialog.ShowDialog();

			return dialog.Result;
		}

		private void OnPluginDialogClosed(PluginDialogResult result)
		{
			Result = result;

			Close();
		}
	}
}
