using System.Windows.Controls;

namespace OutputCommon.UI
{
	/// <summary>
	/// Interaction logic for SignInControl.xaml
	/// </summary>
	internal sealed partial class SignInControl : UserControl
	{
		public SignInControl()
		{
			InitializeComponent();
		}
	}
}
