/*
 * Picks a menu container style: a null item gets the separator style and any other item gets the
 * dynamic menu-item style, both looked up from the container's resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    public class MenuStyleSelector : StyleSelector
    {
        public override System.Windows.Style SelectStyle(object item, DependencyObject container)
        {
            //determine if this is a seperator and return the appropriate sytle
            if (item == null)
            {
                return ((System.Windows.FrameworkElement)container).FindResource("SeparatorStyle") as System.Windows.Style;
            }
            return ((System.Windows.FrameworkElement)container).FindResource("DynamicMenuItemStyle") as System.Windows.Style;

        }
    }
}
