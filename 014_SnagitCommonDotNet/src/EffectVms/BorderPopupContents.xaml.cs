using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for BorderPopupContents.xaml
    /// </summary>
    public partial class BorderPopupContents
    {
        public BorderPopupContents()
        {
            InitializeComponent();
        }
    }
}
