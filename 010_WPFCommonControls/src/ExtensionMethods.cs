/*
 * Static helpers for WPF code. The tree helpers walk up through LogicalTreeHelper or
 * VisualTreeHelper parents, or down through children depth-first, matching by type T and an
 * optional predicate whose default accepts everything. The coordinate helpers map element bounds
 * into a host's coordinate space with TranslatePoint and use those rectangles for hit tests, and
 * FindElementsInHostCoordinates builds on GetBounds. The rest are small conversions and window,
 * DPI and size utilities, several of which call Win32 functions through wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace WPFCommonControls.ExtensionMethods
{
    public static class DependencyObjectExtensionMethods
    {
        #region Logical and Visual Tree Extension Methods

        /// <summary>
        /// obj itself is tested first, so an element that is already a T is returned unchanged.
        /// </summary>
        public static T FindLogicalAncestor<T>(this DependencyObject obj) where T : class
        {
            return FindLogicalAncestor<T>(obj, x => true);
        }

        /// <summary>
        /// The predicate is applied only to nodes that are T. The walk climbs logical parents until
        /// it finds a match or passes the root, where GetParent gives null.
        /// </summary>
        public static T FindLogicalAncestor<T>(this DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            while (obj != null)
            {
                if (obj is T && predicate(obj))
                {
                    break;
                }
                obj = LogicalTreeHelper.GetParent(obj);
            }

            return obj as T;  // returns null if obj is null
        }



        public static T FindVisualAncestor<T>(this DependencyObject obj) where T : class
        {
            return FindVisualAncestor<T>(obj, x => true);
        }

        /// <summary>
        /// Works like the logical version but climbs visual parents; VisualTreeHelper.GetParent
        /// expects a Visual or Visual3D.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            while (obj != null)
            {
                if (obj is T && predicate(obj))
                {
                    break;
                }
                obj = VisualTreeHelper.GetParent(obj);
            }

            return obj as T;  // returns null if obj is null
        }



        public static T FindLastVisualAncestor<T>(this DependencyObject obj) where T : class
        {
            return FindLastVisualAncestor<T>(obj, x => true);
        }

        /// <summary>
        /// Does not stop at the first match. It climbs all the way to the root and keeps the last
        /// hit, so it returns the outermost matching ancestor; for nested Grids, that is the one
        /// nearest the window.
        /// </summary>
        public static T FindLastVisualAncestor<T>(this DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            T result = default(T);

            while (obj != null)
            {
                if (obj is T && predicate(obj))
                {
                    result = obj as T;
                }
                obj = VisualTreeHelper.GetParent(obj);
            }

            return result;  
        }


        public static T FindChildInVisualTree<T>(this DependencyObject obj) where T : class
        {
            return FindChildInVisualTree<T>(obj, x => true);
        }

        /// <summary>
        /// Searches depth-first in child order and returns the first match, without testing obj
        /// itself. A child's whole subtree is searched before its next sibling.
        /// </summary>
        public static T FindChildInVisualTree<T>(this DependencyObject obj, Func<DependencyObject,bool> predicate) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && predicate(child))
                {
                    return child as T;
                }

                T childOfChild = FindChildInVisualTree<T>(child, predicate);

                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            return null;
        }
        

        public static List<T> FindChildrenInVisualTree<T>(this DependencyObject obj) where T : class
        {
            return FindChildrenInVisualTree<T>(obj, x => true);
        }

        public static List<T> FindChildrenInVisualTree<T>(this DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            List<T> returnList = new List<T>();
            FindChildrenInVisualTree<T>(obj, predicate, ref returnList);
            return returnList;
        }

        /// <summary>
        /// Collects matches in pre-order: a node is added before any of its descendants, and the
        /// descendants of a match are still searched.
        /// </summary>
        private static void FindChildrenInVisualTree<T>(this DependencyObject obj, Func<DependencyObject, bool> predicate, ref List<T> returnList) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && predicate(child))
                {
                    returnList.Add(child as T);
                }

                FindChildrenInVisualTree<T>(child, predicate, ref returnList);
                
            }
        }

        /// <summary>
        /// Searches depth-first for objectToRemove. Only a Panel parent (the child is removed from
        /// Children) or a Border parent (Child is cleared) is changed; any other parent type leaves
        /// the tree as it is.
        /// </summary>
        public static void RemoveChildFromVisualTree(this DependencyObject obj, DependencyObject objectToRemove)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (object.Equals(child, objectToRemove))
                {
                    if (obj is System.Windows.Controls.Panel)
                    {
                        (obj as System.Windows.Controls.Panel).Children.Remove(child as UIElement);
                    }
                    else if (obj is System.Windows.Controls.Border)
                    {
                        (obj as System.Windows.Controls.Border).Child = null;
                    }

                    // The loop at this level ends once the object is found.
                    return;
                }

                RemoveChildFromVisualTree(child, objectToRemove);
            }
        }


        /// <summary>
        /// Copies the object by saving it to XAML text and parsing it back, so the result is a new
        /// object tree built only from what XamlWriter can serialize.
        /// </summary>
        public static DependencyObject Clone(this DependencyObject obj)
        {
            string xamlString = XamlWriter.Save(obj);
            var stringReader = new StringReader(xamlString);
            var xmlReader = XmlReader.Create(stringReader);
            var res = (DependencyObject)XamlReader.Load(xmlReader);
            return res;
        }



        public static void PrintVisualTree(this DependencyObject obj, int depth = 0)
        {
            for (int i = 0; i < depth; i++ ) {}

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj,i);
                PrintVisualTree(child, depth + 1);   
            }
        }

        public static T FindChildInLogicalTree<T>(this DependencyObject obj) where T : class
        {
            return FindChildInLogicalTree<T>(obj, x => true);
        }

        /// <summary>
        /// Logical children can include content that is not a DependencyObject, such as strings,
        /// and such content is skipped.
        /// </summary>
        public static T FindChildInLogicalTree<T>(this DependencyObject obj, Func<DependencyObject, bool> predicate) where T : class
        {
            foreach (object child in LogicalTreeHelper.GetChildren(obj))
            {
                DependencyObject dpChild = child as DependencyObject;
                if (dpChild != null)
                {
                    if (dpChild is T && predicate(dpChild))
                    {
                        return dpChild as T;
                    }

                    T childOfChild = FindChildInLogicalTree<T>(dpChild, predicate);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }

            return null;
        }
        #endregion

        #region ObservableCollection Extension Methods
        /// <summary>
        /// Copies the items into a new collection, so later changes to source do not appear in it.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            return new ObservableCollection<T>(source);
        }

        /// <summary>Forces an observable collection to a certain number of items, either adding new items or removing items from the end</summary>
        public static void ForceToCount<T>(this ObservableCollection<T> source,int count) where T : new()
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // Example: with 5 items and count 3, the items at index 4 and then 3 are removed; with
            // 1 item and count 3, two new T() are appended.
            while (source.Count > count)
            {
                source.RemoveAt(source.Count - 1);
            }

            while (source.Count < count)
            {
                source.Add(new T()); 
            }
        }
        
        #endregion

        #region Coordinates Extension Methods
        
        public static IEnumerable<T> FindElementsInHostCoordinates<T>(this FrameworkElement host, Rect rect) where T : class
        {
            return FindElementsInHostCoordinates<T>(host, rect, element => true);
        }

        /// <summary>
        /// Starts the recursion at host itself with a stop predicate that never stops, so the whole
        /// visual subtree is searched.
        /// </summary>
        public static IEnumerable<T> FindElementsInHostCoordinates<T>(this FrameworkElement host,
                                                                      Rect rect,
                                                                      Func<DependencyObject, bool> matchPredicate) where T : class
        {
            List<T> returnList = new List<T>();
            FindElementsInHostCoordinates((UIElement)host, rect, host, matchPredicate, element => false, ref returnList);
            return returnList;
        }

        public static IEnumerable<T> FindElementsInHostCoordinates<T>(this FrameworkElement host,
                                                                      Rect rect,
                                                                      Func<DependencyObject, bool> matchPredicate,
                                                                      Func<DependencyObject,bool> stopPredicate) where T : class
        {
            List<T> returnList = new List<T>();
            FindElementsInHostCoordinates((UIElement)host, rect, host, matchPredicate, stopPredicate, ref returnList);
            return returnList;
        }

        /// <summary>
        /// An element is added when its bounds, in host coordinates, intersect rect. The stop
        /// predicate is checked after the match test, so a stopping element can itself be returned
        /// while its children are skipped.
        /// </summary>
        private static void FindElementsInHostCoordinates<T>(UIElement host,
                                                            Rect rect,
                                                            FrameworkElement elementToCheck,
                                                            Func<DependencyObject, bool> matchPredicate,
                                                            Func<DependencyObject,bool> stopPredicate,
                                                            ref List<T> returnList) where T : class
        {
                if (matchPredicate(elementToCheck) && elementToCheck is T)
                {
                    if (elementToCheck.GetBounds(host).IntersectsWith(rect))
                    {
                        returnList.Add(elementToCheck as T);
                    }
                }

                if (stopPredicate(elementToCheck))
                {
                    return;
                }

                int numberOfChildren = VisualTreeHelper.GetChildrenCount(elementToCheck);
                for (int i = 0; i < numberOfChildren; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(elementToCheck, i);
                    // Only FrameworkElement children are descended into; other children and their
                    // whole subtrees are skipped.
                    if (child is FrameworkElement)
                    {
                        // Narrows rect to the current element's bounds before descending, so
                        // children are tested only against the part of the search area inside
                        // their parent. If the two do not overlap, rect becomes Rect.Empty, which
                        // intersects nothing, so no deeper element is added.
                        rect.Intersect(elementToCheck.GetBounds(host));
                        FindElementsInHostCoordinates<T>(host,
                                                        rect,
                                                        child as FrameworkElement,
                                                        matchPredicate,
                                                        stopPredicate,
                                                        ref returnList);
                    }
                }

        }

        /// <summary>
        /// Maps the top-left corner and the (ActualWidth, ActualHeight) corner into relativeTo's
        /// space; Rect's two-point constructor orders them. Example: a 100x50 element at offset
        /// (10,20) gives (10,20,100,50).
        /// </summary>
        public static Rect GetBounds(this FrameworkElement element,UIElement relativeTo)
        {
            return new Rect(element.TranslatePoint(new Point(0,0),relativeTo),
                element.TranslatePoint(new Point(element.ActualWidth,element.ActualHeight),relativeTo));
        }

        /// <summary>
        /// Applies the same two-corner mapping to an arbitrary rect given in the element's own
        /// coordinates.
        /// </summary>
        public static Rect TranslateBounds(this FrameworkElement element, Rect rect, UIElement relativeTo)
        {
            return new Rect(element.TranslatePoint(new Point(rect.X, rect.Y), relativeTo),
                element.TranslatePoint(new Point(rect.X+rect.Width, rect.Y+rect.Height), relativeTo));
        }

        /// <summary>
        /// Per axis, it takes the larger origin and the smaller size; for example, rect
        /// (10,10,50,50) with clipRect (0,0,40,100) becomes (10,10,40,50). The ref receiver changes
        /// the caller's Rect in place.
        /// </summary>
        public static void ClipToBounds(this ref Rect rect,Rect clipRect)
        {
            rect.X = Math.Max(clipRect.X, rect.X);
            rect.Y = Math.Max(clipRect.Y, rect.Y);
            rect.Width = Math.Min(clipRect.Width, rect.Width);
            rect.Height = Math.Min(clipRect.Height, rect.Height);
        }

        /// <summary>
        /// Returns true when the part of rect inside enclosingRect keeps rect's full width or full
        /// height. For example, rect (0,0,10,10) inside (5,0,100,100) intersects as (5,0,5,10), so
        /// the height matches and the result is true.
        /// </summary>
        public static bool IsWidthOrHeightEnclosedBy(this Rect rect,Rect enclosingRect)
        {
            if(enclosingRect.IsEmpty)
            {
                return false;
            }
            if(!rect.IntersectsWith(enclosingRect))
            {
                return false;
            }

            // A copy of rect is built because Intersect changes the Rect it is called on.
            Rect intersect = new Rect(rect.Size);
            intersect.Location=rect.Location;
            intersect.Intersect(enclosingRect);

            return intersect.Width==rect.Width || intersect.Height==rect.Height;
        }

        /// <summary>
        /// Points on the edges count as inside, since every comparison is inclusive.
        /// </summary>
        public static bool IsMouseClickWithin(this FrameworkElement host,Point point,FrameworkElement element)
        {
            Rect rect = element.GetBounds(host);
            return ((point.X >= rect.X) &&
                    (point.X <= rect.X + rect.Width) &&
                    (point.Y >= rect.Y) &&
                    (point.Y <= rect.Y + rect.Height));
        }

        /// <summary>
        /// Example: 15.Clamp(0, 10) gives 10, -3 gives 0, and 7 is returned unchanged.
        /// </summary>
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
        {
            if (val.CompareTo(min) < 0)
            {
                return min;
            }
            else if (val.CompareTo(max) > 0)
            {
                return max;
            }

            return val;
        }
        #endregion

        public static Thickness InflateAndReturn(this Thickness element, Thickness inflateBy)
        {
            return new Thickness(element.Left + inflateBy.Left, element.Top + inflateBy.Top, element.Right + inflateBy.Right, element.Bottom + inflateBy.Bottom);
        }

        /// <summary>
        /// Returns the declared name, so Visibility.Collapsed gives "Collapsed"; a value with no
        /// named member gives null.
        /// </summary>
        public static string ConvertToString(this Enum value)
        {
            return Enum.GetName(value.GetType(), value);
        }
    

        
        #region Conversions

        public static System.Windows.Media.Color ConvertToMediaColor(this System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A,color.R,color.G,color.B);
        }

        /// <summary>
        /// GetHbitmap creates a GDI bitmap handle that WPF copies into a BitmapSource. The finally
        /// block deletes the handle even when the copy throws, so the GDI object does not stay
        /// allocated.
        /// </summary>
        public static System.Windows.Media.ImageSource ConvertToImageSource(this System.Drawing.Bitmap bitmap)
        {
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap,IntPtr.Zero,Int32Rect.Empty,System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                ObsaDex.Win32.GDI32.DeleteObject(hBitmap);
            }
        }
        #endregion


        /// <summary>
        /// The ref values stay untouched when the visual has no presentation source or composition
        /// target, so callers should preset them, for example to 96. M11 and M22 are the device
        /// scale factors: at 150% scaling, 96 × 1.5 = 144.
        /// </summary>
        public static void DpiFromVisual(this Visual visual, ref double dpiX, ref double dpiY)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);

            if(source==null)
            {
                return;
            }

            if (source.CompositionTarget == null)
            {
                return;
            }

            dpiX = 96.0 * source.CompositionTarget.TransformToDevice.M11;
            dpiY = 96.0 * source.CompositionTarget.TransformToDevice.M22;
        }

        

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer with ties going to even, so 2.5 becomes 2
        /// and 3.5 becomes 4.
        /// </summary>
        public static System.Drawing.Point ConvertToDrawingPoint(this System.Windows.Point point)
        {
            return new System.Drawing.Point(Convert.ToInt32(point.X), Convert.ToInt32(point.Y));
        }

        

        public static void ToggleMaximized(this Window window)
        {
            // Any state other than Normal, including Minimized, goes to Normal, and Normal goes to
            // Maximized.
            window.WindowState = (window.WindowState != WindowState.Normal)?WindowState.Normal:WindowState.Maximized;
        }

        

        /// <summary>
        /// A decimal's scale lives in bits 16 to 23 of GetBits element 3, which is byte 2 on
        /// little-endian systems. For example, 1.25 converts to a decimal with scale 2, so the
        /// result is 2.
        /// </summary>
        public static int NumberOfDecimalPlaces(this double theDouble)
        {
            int[] bits = Decimal.GetBits((decimal)(theDouble));
            byte[] intAsBytes = BitConverter.GetBytes(bits[3]);
            return intAsBytes[2];
        }

        /// <summary>
        /// Both dimensions must fit, and equal sizes count as fitting.
        /// </summary>
        public static bool FitsIn(this Size theSize, Size hostSize)
        {
            bool widthFits = (theSize.Width <= hostSize.Width);
            bool heightFits = (theSize.Height <= hostSize.Height);

            return (widthFits && heightFits);
        }

        public static Size ExpandBy(this Size theSize, double amount)
        {
            return ExpandBy(theSize,amount,amount);
        }

        /// <summary>
        /// Negative amounts shrink the size; a result below zero makes the Size constructor throw.
        /// </summary>
        public static Size ExpandBy(this Size theSize, double widthAmount, double heightAmount)
        {
            return new Size(theSize.Width + widthAmount, theSize.Height + heightAmount);
        }

        /// <summary>
        /// Reads the current window rectangle so the window keeps its pixel width and height. x and
        /// y are rounded with Math.Round, ties to even, and passed to Win32 as screen pixels
        /// without DPI conversion.
        /// </summary>
        public static void MoveWindow(this Window window, double x, double y)
        {
            // The handle is zero until the window's native handle has been created.
            var handle = new WindowInteropHelper(window).Handle;
            ObsaDex.Win32.User32.GetWindowRect(handle, out var rect);
            ObsaDex.Win32.User32.MoveWindow(handle, (int)Math.Round(x), (int)Math.Round(y), rect.Right - rect.Left, rect.Bottom - rect.Top, true);
        }

        public static void MoveWindow(this Window window, double x, double y, double width, double height)
        {
            var handle = new WindowInteropHelper(window).Handle;
            ObsaDex.Win32.User32.MoveWindow(handle, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(width), (int)Math.Round(height), true);
        }

        /// <summary>
        /// Reads the cursor position in screen pixels and maps it into the visual's coordinates;
        /// PointFromScreen needs the visual to be connected to a PresentationSource.
        /// </summary>
        public static Point GetRelativeMousePosition(this Visual visual)
        {
            return visual.PointFromScreen(ObsaDex.Win32.MouseUtils.GetMousePosition());
        }
    }
}
