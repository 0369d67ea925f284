#region

using System.Windows;

#endregion

namespace SnagitCommonDotNet.ProgramOutput
{
    /// <summary>Interaction logic for SelectProgramOutputWindow.xaml</summary>
    public partial class SelectProgramOutputWindow
    {
        #region Constructors and Destructors

        /// <summary>Initializes a new instance of the <see cref="SelectProgramOutputWindow"/> class.</summary>
        public SelectProgramOutputWindow()
        {
            InitializeComponent();
        }
        #endregion

        // ShowSelectProgramOutputDialog returns the selected program only when the dialog result is true.
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

    }
}
