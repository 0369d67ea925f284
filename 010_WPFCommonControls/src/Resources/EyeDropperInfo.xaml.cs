using System.Windows.Controls;

namespace WPFCommonControls.Resources
{
    public partial class EyeDropperInfo : UserControl
    {
        public EyeDropperInfo()
        {
            InitializeComponent();
        }
    }
}
