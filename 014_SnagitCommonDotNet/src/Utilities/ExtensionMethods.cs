using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Sorts an <see cref="ObservableCollection{T}"/> in place.
        /// </summary>
        /// <typeparam name="T">Type of item in <see cref="ObservableCollection{T}"/></typeparam>
        /// <typeparam name="TU">Type of items used for the <paramref name="func"/> input</typeparam>
        /// <param name="collection">Collection to sort</param>
        /// <param name="func">Sorting function</param>
        public static void Sort<T, TU>(this ObservableCollection<T> collection, Func<T, TU> func)
        {
            List<T> sortedList = collection.OrderBy(func).ToList();
            foreach (T item in sortedList)
            {
                collection.Move(collection.IndexOf(item), sortedList.IndexOf(item));
            }
        }

        public static void RestoreAndActivate(this Window window)
        {
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
        }

        /// <summary>
        /// Shows the WPF Window as a dialog owned by the passed in owner and returns the DialogResult.
        /// </summary>
        /// <param name="window">The window that called this function</param>
        /// <param name="owner">The hWnd of the owner of this dialog</param>
        /// <returns>DialogResult</returns>
        public static bool? ShowDialog(this Window window, IntPtr owner)
        {
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window) { Owner = owner };
            var dialogResult = window.ShowDialog();
            windowInteropHelper.Owner = IntPtr.Zero;

            return dialogResult;
        }

        /// <summary>
        /// Shows the WPF Window as a dialog owned by the passed in owner and returns the DialogResult.
        /// </summary>
        /// <param name="window">The window that called this function</param>
        /// <param name="owner">The window that is seting the owner of this window</param>
        /// <returns>DialogResult</returns>
        public static bool? ShowDialog(this Window window, Window owner)
        {
            window.Owner = owner;
            return window.ShowDialog();
        }

        /// <summary>
        /// Shows the specified WPF Window based on the passed in owner.
        /// </summary>
        /// <param name="window">The window that called this function</param>
        /// <param name="owner">The hWnd of the owner of this window</param>
        public static void Show(this Window window, IntPtr owner)
        {
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window) { Owner = owner };
            window.Show();
            windowInteropHelper.Owner = IntPtr.Zero;
        }

        /// <summary>
        /// Shows the specified WPF Window based on the passed in owner.
        /// </summary>
        /// <param name="window">The window that called this function</param>
        /// <param name="owner">The window that is setting the owner of this window</param>
        public static void Show(this Window window, Window owner)
        {
            window.Owner = owner;
            window.Show();
        }
		
		/// <summary>
        /// Removes trailing directory separators from a string returning the updated string path.
        /// </summary>
		public static string TrimBackslash(this string str)
		{
			return str.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		}

        /// <summary>
        /// Enforces trailing backslash on a string returning the updated string path.
        /// </summary>
		public static string AddBackslash(this string str)
		{
			var pathWithNoBackslash = TrimBackslash(str);
			return $"{pathWithNoBackslash}{Path.DirectorySeparatorChar}";
		}
    }
}
