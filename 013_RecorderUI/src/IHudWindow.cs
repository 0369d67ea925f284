/*
 * Describes a heads-up window shown for a selection rectangle. It can have an optional owner,
 * custom resources, a separate mini-HUD data context, a minimized state and lifecycle events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WPFCommonControls.ViewModels;

namespace RecorderUI
{
    public interface IHudWindow
    {
        /// <summary>
        /// owner defaults to null, so callers may show the HUD without an owner.
        /// </summary>
        void Show(RectangleViewModel selectionRectViewModel, Window owner = null);
        void Hide();
        void Close();
        Window GetWindow();
        Window Owner { get; set; } 
        ResourceDictionary CustomResources { get; set; }
        object DataContext { get; set; }
        object MiniHudDataContext { get; set; }
        bool IsMiniHudAvailable { get; set; }
        bool IsMiniHudActive { get; }
        bool IsEnabled { get; set; }
        Point? CustomPosition { get; set; }
        string WindowTitle { get; set; }
        bool IsMinimized { get; set; }

        /// <summary>
        /// Closing uses CancelEventHandler, so subscribers can stop the close by setting Cancel.
        /// </summary>
        event CancelEventHandler Closing;
        event EventHandler Minimized;
        event EventHandler Unminimized;
        event EventHandler Activated;
    }
}
