using System.Windows.Controls;

namespace RecorderUI
{
	/// <summary>
	/// Interaction logic for TutorialControls.xaml
	/// </summary>
	public partial class TutorialControls : UserControl
	{
		public TutorialControls()
		{
			InitializeComponent();
		}
	}
}
