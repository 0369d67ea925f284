/*
 * Sets up the main window. It builds the controls from XAML, applies the single-instance
 * restriction, and then binds the window to a view model that is given the registry and config
 * file helpers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using SupportTool.Main;


namespace SupportTool
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>

	public partial class MainWindow
	{
		public MainWindow()
		{
			InitializeComponent();
			WindowHelper.RestrictToSingleInstance();
			DataContext = new MainViewModel(new RegistryHelper(), new ConfigFileHelper());
		}

	}
}
