/*
 * Base for dialog bodies whose view model is their data context, or null if the context is another
 * type.
 */
using System.Windows.Controls;

namespace OutputCommon.UI
{
	internal abstract class PluginDialogContent : UserControl
	{
		protected PluginDialogContent()
		{
		}

		public PluginDialogViewModel ViewModel
		{
			get => DataContext as PluginDialogViewModel;
			set => DataContext = value;
		}
	}
}
