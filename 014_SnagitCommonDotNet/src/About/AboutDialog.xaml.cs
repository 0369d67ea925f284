/*
 * Code-behind for the information window; it only loads the XAML-defined layout.
 */
namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog
    {
        public AboutDialog()
        {
            InitializeComponent();
        }
    }
}
