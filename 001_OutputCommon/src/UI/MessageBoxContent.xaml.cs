/*
 * Message box body view that takes the given view model as its data context.
 */
namespace OutputCommon.UI
{
	internal partial class MessageBoxContent
	{
		protected MessageBoxContent()
		{
		}

		public MessageBoxContent(MessageBoxViewModel viewModel)
		{
			InitializeComponent();
			ViewModel = viewModel;
		}
	}
}
