/*
 * Code-behind for the color replacement popup; the constructor only loads its paired XAML content.
 */
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for ColorReplacementPopupContents.xaml
    /// </summary>
    public partial class ColorReplacementPopupContents
    {
        public ColorReplacementPopupContents()
        {
            InitializeComponent();
        }
    }
}
