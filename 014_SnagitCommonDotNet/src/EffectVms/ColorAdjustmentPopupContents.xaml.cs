/*
 * Code-behind for the color adjustment popup; the constructor only loads its paired XAML content.
 */
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for ColorAdjustmentPopupContents.xaml
    /// </summary>
    public partial class ColorAdjustmentPopupContents
    {
        public ColorAdjustmentPopupContents()
        {
            InitializeComponent();
        }
    }
}
