/*
 * Declares lookups over the WPF visual tree starting from a DependencyObject: finding ancestors or
 * descendants of a requested type, collecting matches into a list, removing a child and running an
 * action on children. Most lookups come in pairs, one taking a Func<DependencyObject, bool>
 * predicate to filter candidates. T is limited to reference types, so implementations can return
 * null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls.Views
{
    public interface IVisualTree
    {
        T FindVisualAncestor<T>(DependencyObject obj) where T : class;

        T FindVisualAncestor<T>(DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class;

        T FindLastVisualAncestor<T>(DependencyObject obj) where T : class;

        T FindLastVisualAncestor<T>(DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class;

        T FindChildInVisualTree<T>(DependencyObject obj) where T : class;

        T FindChildInVisualTree<T>(DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class;

        List<T> FindChildrenInVisualTree<T>(DependencyObject obj) where T : class;

        List<T> FindChildrenInVisualTree<T>(DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class;

        /// <summary>
        /// The ref list lets a caller pass in an existing list, and the callee may replace it.
        /// </summary>
        void FindChildrenInVisualTree<T>(DependencyObject obj, Func<DependencyObject, bool> predicate, ref List<T> returnList) where T : class;

        void RemoveChildFromVisualTree(DependencyObject obj, DependencyObject objectToRemove);

        /// <summary>
        /// Unlike the lookups, T must derive from DependencyObject here.
        /// </summary>
        void ForEachChildInVisualTree<T>(DependencyObject obj, Action<T> action) where T : DependencyObject;
    }
}
