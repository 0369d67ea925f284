using System.Windows;
using System.Windows.Controls;

namespace RecorderUI
{
	/// <summary>
	/// Interaction logic for RecordingWindow.xaml
	/// </summary>
	public partial class RecordingWindow : Window
	{
		public RecordingWindow()
		{
			InitializeComponent();
		}
	}
}
