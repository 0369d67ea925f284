/*
 * Code-behind for the upload progress dialog; its constructor only loads the controls declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace SupportTool
{
	/// <summary>
	/// Interaction logic for UploadDialog.xaml
	/// </summary>
	public partial class UploadDialog
	{
		public UploadDialog()
		{
			InitializeComponent();
		}
	}
}
