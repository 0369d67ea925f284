using System.Windows;
using System.Windows.Controls;

namespace RecorderUI
{
	/// <summary>
	/// Interaction logic for RecordingHud.xaml
	/// </summary>
	public partial class RecordingHud : UserControl
	{
		public RecordingHud()
		{
			InitializeComponent();
		}
	}
}
