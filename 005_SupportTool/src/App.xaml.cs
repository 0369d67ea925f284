namespace SupportTool
{
	public class App : System.Windows.Application
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Global")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent()
		{
			this.StartupUri = new System.Uri("Main/MainWindow.xaml", System.UriKind.Relative);
		}

		/// <summary>
		/// Application Entry Point.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.STAThreadAttribute()]
		public static void Main()
		{
			var app = new App();
			app.InitializeComponent();
			app.Run();
		}
	}
}
