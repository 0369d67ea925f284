/*
 * Lets a host decide whether an item may be swapped, swap two items, and then finalize with
 * CommitSwap.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace WPFCommonControls.AttachedBehaviors
{
    public interface IItemsControlItemSwapperHost
    {
        Boolean AllowSwap(object fromObject);
        void Swap(object fromObject, object toObject);
        void CommitSwap();
    }
}
