/*
 * Walks the WPF visual tree through VisualTreeHelper. Upward searches follow GetParent from the
 * starting object to the root and return the nearest or the farthest ancestor that is a T and
 * passes a predicate. Downward searches go depth-first through GetChild and can return the first
 * match, collect every match, run an action on each, or detach one element from a Panel or Border
 * parent. Each overload without a predicate passes one that accepts everything. Because the
 * constructor is not public, callers outside the assembly reach the code through the static
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFCommonViewModel.Annotations;

namespace WPFCommonControls.Views
{
    public class VisualTree : IVisualTree
    {
        /// <summary>
        /// Settable, so any code that goes through Instance uses whatever IVisualTree was last
        /// assigned here.
        /// </summary>
        public static IVisualTree Instance { get; set; } = new VisualTree();

        /// <summary>
        /// Only this assembly or subclasses can construct one; everyone else uses Instance.
        /// </summary>
        protected internal VisualTree() { }

        public T FindVisualAncestor<T>([NotNull] DependencyObject obj) where T : class
        {
            return FindVisualAncestor<T>(obj, _ => true);
        }

        /// <summary>
        /// The starting object is tested first, so if obj is itself a matching T it is returned.
        /// When GetParent reaches the root it returns null, the loop ends and the method returns
        /// null.
        /// </summary>
        public T FindVisualAncestor<T>([NotNull] DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            while (obj != null)
            {
                if ((obj is T) && predicate(obj))
                {
                    break;
                }

                obj = VisualTreeHelper.GetParent(obj);
            }

            // At this point obj is either the match the loop broke on or null.
            return obj as T;
        }

        public T FindLastVisualAncestor<T>(DependencyObject obj) where T : class
        {
            return FindLastVisualAncestor<T>(obj, _ => true);
        }

        /// <summary>
        /// Unlike FindVisualAncestor, this never stops early and overwrites result on every match,
        /// so the farthest match wins. Example: a Grid inside a Border inside an outer Grid,
        /// started from the inner Grid: FindVisualAncestor&lt;Grid&gt; returns the inner Grid and
        /// FindLastVisualAncestor&lt;Grid&gt; returns the outer one.
        /// </summary>
        public T FindLastVisualAncestor<T>(DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            T result = null;

            while (obj != null)
            {
                if ((obj is T) && predicate(obj))
                {
                    result = (obj as T);
                }

                obj = VisualTreeHelper.GetParent(obj);
            }

            return result;
        }

        public T FindChildInVisualTree<T>([NotNull] DependencyObject obj) where T : class
        {
            return FindChildInVisualTree<T>(obj, _ => true);
        }

        /// <summary>
        /// Depth-first pre-order search: each child is tested, then its whole subtree is searched
        /// before the next sibling. obj itself is never tested. Returns null when nothing matches
        /// or obj has no children.
        /// </summary>
        public T FindChildInVisualTree<T>([NotNull] DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            for (Int32 J = 0; J < VisualTreeHelper.GetChildrenCount(obj); ++J)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, J);
                if ((child is T) && predicate(child))
                {
                    return child as T;
                }

                // A non-null result from the subtree ends the search at once, so a deep match
                // under an earlier child beats a direct match in a later child.
                T resultFromChild = FindChildInVisualTree<T>(child, predicate);
                if (resultFromChild != null)
                {
                    return resultFromChild;
                }
            }

            return null;
        }


        public List<T> FindChildrenInVisualTree<T>([NotNull] DependencyObject obj) where T : class
        {
            return FindChildrenInVisualTree<T>(obj, _ => true);
        }

        public List<T> FindChildrenInVisualTree<T>([NotNull] DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            var returnList = new List<T>();
            // The list is passed by ref so every recursive level appends to this single list
            // rather than building its own.
            FindChildrenInVisualTree(obj, predicate, ref returnList);
            return returnList;
        }

        /// <summary>
        /// Matches are added in depth-first pre-order, so each parent comes before its own matching
        /// descendants. Duplicates cannot occur, since each node is visited once.
        /// </summary>
        public void FindChildrenInVisualTree<T>([NotNull] DependencyObject obj, Func<DependencyObject, bool> predicate, ref List<T> returnList) where T : class
        {
            for (Int32 J = 0; J < VisualTreeHelper.GetChildrenCount(obj); ++J)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, J);

                if ((child is T) && predicate(child))
                {
                    returnList.Add(child as T);
                }

                FindChildrenInVisualTree(child, predicate, ref returnList);
            }
        }
        
        /// <summary>
        /// Children are compared with Equals. A match is detached only when its direct parent is a
        /// Panel (removed from Children) or a Border (Child cleared). For any other parent nothing
        /// is detached, but the search still stops.
        /// </summary>
        public void RemoveChildFromVisualTree([NotNull] DependencyObject obj, [NotNull] DependencyObject objectToRemove)
        {
            for (Int32 J = 0; J < VisualTreeHelper.GetChildrenCount(obj); ++J)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, J);

                if (Equals(child, objectToRemove))
                {
                    var panel = obj as Panel;
                    var border = obj as Border;
                    if (panel != null)
                    {
                        panel.Children.Remove(child as UIElement);
                    }
                    else if (border != null)
                    {
                        border.Child = null;
                    }

                    // there is no need to keep scanning the rest of the tree as we have removed it
                    //  it probably also will not work to continue
                    return;
                }
                else
                {
                    // Recurses into each non-matching child, so the element is found at any depth
                    // below obj.
                    RemoveChildFromVisualTree(child, objectToRemove);
                }
            }
        }

        public void ForEachChildInVisualTree<T>(DependencyObject obj, Action<T> action)
            where T : DependencyObject
        {
            // The child count is read once before the loop, so the action's changes to this
            // level's children are not picked up by the loop bound. Only descendants of obj are
            // visited, in pre-order.
            Int32 childCount = VisualTreeHelper.GetChildrenCount(obj);
            for (Int32 J = 0; J < childCount; ++J)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, J);
                if (child is T item)
                {
                    action(item);
                }

                ForEachChildInVisualTree(child, action);
            }
        }
    }
}
