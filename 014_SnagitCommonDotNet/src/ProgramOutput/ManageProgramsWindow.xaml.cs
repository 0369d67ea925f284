using System.Windows;

namespace SnagitCommonDotNet.ProgramOutput
{
    public partial class ManageProgramsWindow
    {
        public ManageProgramsWindow()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
