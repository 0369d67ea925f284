using System.Windows.Controls;

namespace RecorderUI
{
	/// <summary>
	/// Interaction logic for Spinner.xaml
	/// </summary>
	public partial class Spinner : UserControl
	{
		public Spinner()
		{
			InitializeComponent();
		}
	}
}
