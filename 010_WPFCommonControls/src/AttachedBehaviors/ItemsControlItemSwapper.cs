/*
 * A Behavior that lets the user reorder the items of an ItemsControl by dragging their containers,
 * with swaps carried out by an IItemsControlItemSwapperHost found in the DataContext. A left press
 * queues PrepareToDrag, which hit-tests the items panel for the container under the mouse and
 * checks the host and gripper rules. It then starts the drag at once, or once the mouse has moved
 * past the system drag threshold. StartDrag snapshots the container into a borderless topmost
 * window that follows the cursor, hides the original and runs a blocking DoDragDrop. During that
 * call, GiveFeedback and DragOver swap the dragged container with whichever container is under the
 * mouse; CommitSwap is called when it returns. All of this depends on _itemsPanel and _datahost,
 * which SetupInitialValues fills and _hasSetupInitialValues gates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Xaml.Behaviors;
using MonitorAware.Models;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using DragDrop = System.Windows.DragDrop;
using Rectangle = System.Windows.Shapes.Rectangle;
using ObsaDex.Win32;

namespace WPFCommonControls.AttachedBehaviors
{
   [SuppressMessage("SonarLint", "S3011", Justification =
      "Warns about using reflection to call a private method. That is not what that is being done here. Is " +
      "accessing a public property of a private field. Sonar is getting confused because of the set keyword.")]
   public class ItemsControlItemSwapper : Behavior<ItemsControl>
   {
      /// <summary>
      /// Marks an element as a drag handle. Because the metadata inherits, every descendant of a
      /// marked element also reads true, so pressing any part of a gripper counts.
      /// </summary>
      public static readonly DependencyProperty IsGripperControlProperty =
         DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("IsGripperControl"), typeof(Boolean),
            typeof(ItemsControlItemSwapper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

      public static bool GetIsGripperControl(DependencyObject d)
      {
         return (bool)d.GetValue(IsGripperControlProperty);
      }

      public static void SetIsGripperControl(DependencyObject d, bool value)
      {
         d.SetValue(IsGripperControlProperty, value);
      }

      /// <summary>
      /// Set to true on the dragged container during a gripper drag, before its layout is refreshed
      /// and its snapshot taken, and reset in StartDrag's finally block. Inheritance lets
      /// descendants of the container read the same value.
      /// </summary>
      public static readonly DependencyProperty IsGripperDragActiveProperty =
         DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("IsGripperDragActive"), typeof(Boolean), typeof(ItemsControlItemSwapper),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

      public static bool GetIsGripperDragActive(DependencyObject d)
      {
         return (bool)d.GetValue(IsGripperDragActiveProperty);
      }

      public static void SetIsGripperDragActive(DependencyObject d, bool value)
      {
         d.SetValue(IsGripperDragActiveProperty, value);
      }

      /// <summary>
      /// When true, a press that does not land on a gripper never starts a drag.
      /// </summary>
      public static readonly DependencyProperty OnlyDragWithGripperProperty =
         DependencyProperty.Register("OnlyDragWithGripper", typeof(Boolean),
            typeof(ItemsControlItemSwapper), new PropertyMetadata(false));

      public bool OnlyDragWithGripper
      {
         get
         {
            return (bool)GetValue(OnlyDragWithGripperProperty);
         }

         set
         {
            SetValue(OnlyDragWithGripperProperty, value);
         }
      }

      /// <summary>
      /// When true, a drag starts on the press itself instead of waiting for the mouse to pass the
      /// minimum drag distance.
      /// </summary>
      public static readonly DependencyProperty StartDragImmediatelyProperty =
         DependencyProperty.Register("StartDragImmediately", typeof(Boolean),
            typeof(ItemsControlItemSwapper), new PropertyMetadata(false));

      public bool StartDragImmediately
      {
         get
         {
            return (bool)GetValue(StartDragImmediatelyProperty);
         }

         set
         {
            SetValue(StartDragImmediatelyProperty, value);
         }
      }

      /// <summary>
      /// AllowDrop as it was before attaching, put back in OnDetaching.
      /// </summary>
      private bool _dropStateBeforeAttached;
      /// <summary>
      /// True only when both the items panel and the host are known; until then
      /// FrameworkElementUnderMouse returns null, so no drag can start.
      /// </summary>
      private bool _hasSetupInitialValues;
      /// <summary>
      /// The first Panel found below the ItemsControl; its children are the item containers that
      /// get hit-tested and swapped.
      /// </summary>
      private Panel _itemsPanel;
      /// <summary>
      /// Null whenever the DataContext does not implement the host interface.
      /// </summary>
      private IItemsControlItemSwapperHost _datahost;
      /// <summary>
      /// The last Panel ancestor of the ItemsControl. Its only role is as a null check that gates
      /// FloatDraggingVisualUnderMouse and StopFloatingVisual.
      /// </summary>
      private Panel _topLevelContainer;
      /// <summary>
      /// Non-null only while a drag is floating; GiveFeedback uses it to tell whether a drag is in
      /// progress.
      /// </summary>
      private Window _draggingWindow;
      private FrameworkElement _draggingFrameworkElement;
      /// <summary>
      /// Set by PrepareToDrag and cleared by CleanUpReorderInitiation; StartDrag copies it into
      /// _draggingFrameworkElement before that clear runs.
      /// </summary>
      private FrameworkElement _clickedContainer;
      private Point _initialClickPosition;
      private bool _isDraggingGripper;
      /// <summary>
      /// Holds the gripper's centre in container coordinates until the snapshot window is shown,
      /// and in window coordinates after that.
      /// </summary>
      private Point _gripperLocationInContainer;
      /// <summary>
      /// Evaluated once for the whole process; it chooses between the multi-DPI and single-DPI ways
      /// of placing the dragging window.
      /// </summary>
      private static readonly bool _hostCanScaleForDpiChanges = DpiChecker.IsAppScalingForDpiChanges();

      protected override void OnAttached()
      {
         // AllowDrop is forced on so the control gets DragOver events as a drop target.
         _dropStateBeforeAttached = AssociatedObject.AllowDrop;
         AssociatedObject.AllowDrop = true;
         // If the control is not loaded yet, OnAttachedElementLoaded does the setup later.
         if (AssociatedObject.IsLoaded)
         {
            SetupInitialValues();
         }
         AssociatedObject.PreviewMouseLeftButtonDown += OnAttachedElementPreviewLeftMouseDown;
         AssociatedObject.PreviewMouseLeftButtonUp += OnAttachedElementPreviewMouseLeftButtonUp;
         AssociatedObject.DragOver += OnAttachedElementDragOver;
         AssociatedObject.GiveFeedback += OnAttachedElementGiveFeedback;
         AssociatedObject.Loaded += OnAttachedElementLoaded;
         AssociatedObject.DataContextChanged += OnAssociatedObjectDataContextChanged;
      }

      protected override void OnDetaching()
      {
         base.OnDetaching();
         AssociatedObject.AllowDrop = _dropStateBeforeAttached;
         AssociatedObject.PreviewMouseLeftButtonDown -= OnAttachedElementPreviewLeftMouseDown;
         AssociatedObject.PreviewMouseLeftButtonUp -= OnAttachedElementPreviewMouseLeftButtonUp;
         AssociatedObject.DragOver -= OnAttachedElementDragOver;
         AssociatedObject.GiveFeedback -= OnAttachedElementGiveFeedback;
         AssociatedObject.Loaded -= OnAttachedElementLoaded;
         AssociatedObject.DataContextChanged -= OnAssociatedObjectDataContextChanged;
         // Removing a handler that was never added is a no-op, so this is fine even when the
         // generator was never watched.
         AssociatedObject.ItemContainerGenerator.StatusChanged -= OnAttachedElementItemContainerGeneratorStatusChanged;
      }

      private void OnAttachedElementLoaded(object sender, RoutedEventArgs e)
      {
         if (_hasSetupInitialValues)
         {
            return;
         }
         SetupInitialValues();
      }

      /// <summary>
      /// A new DataContext may hold a different host or none, so setup is discarded. If the control
      /// is not loaded yet, the Loaded handler redoes the setup.
      /// </summary>
      private void OnAssociatedObjectDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         _datahost = null;
         _hasSetupInitialValues = false;
         if (AssociatedObject.IsLoaded)
         {
            SetupInitialValues();
         }
      }

      private void SetupInitialValues()
      {
         // The panel may not exist before the item containers are generated. In that case the
         // generator is watched; the -= before += keeps the handler from being added twice.
         _itemsPanel = AssociatedObject.FindChildInVisualTree<Panel>();
         if (_itemsPanel == null)
         {
            AssociatedObject.ItemContainerGenerator.StatusChanged -= OnAttachedElementItemContainerGeneratorStatusChanged;
            AssociatedObject.ItemContainerGenerator.StatusChanged += OnAttachedElementItemContainerGeneratorStatusChanged;
         }
         _datahost = AssociatedObject.DataContext as IItemsControlItemSwapperHost;
         _hasSetupInitialValues = _itemsPanel != null && _datahost != null;
      }

      /// <summary>
      /// Waits for ContainersGenerated, looks for the panel again and stops listening whether or
      /// not the panel is found. The host comes from the earlier SetupInitialValues call.
      /// </summary>
      private void OnAttachedElementItemContainerGeneratorStatusChanged(object sender, EventArgs e)
      {
         if (AssociatedObject.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
         {
            return;
         }
         _itemsPanel = AssociatedObject.FindChildInVisualTree<Panel>();
         AssociatedObject.ItemContainerGenerator.StatusChanged -= OnAttachedElementItemContainerGeneratorStatusChanged;
         _hasSetupInitialValues = _itemsPanel != null && _datahost != null;
      }

      private void OnAttachedElementPreviewLeftMouseDown(object sender, MouseButtonEventArgs e)
      {
         // PrepareToDrag is queued at Loaded priority, so it runs after the current mouse-down has
         // finished routing rather than inside it.
         Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(PrepareToDrag));
      }

      private void PrepareToDrag()
      {
         // Drops any earlier pending initiation so that no stale mouse-move handler stays
         // attached.
         CleanUpReorderInitiation();

         _clickedContainer = FrameworkElementUnderMouse();
         if (_clickedContainer == null)
         {
            return;
         }

         if (!AllowSwap(_clickedContainer))
         {
            return;
         }

         var directlyUnder = Mouse.DirectlyOver as FrameworkElement;
         if (directlyUnder == null)
         {
            return;
         }

         // The element directly under the mouse may be a descendant of a gripper, which still
         // reads true through inheritance.
         _isDraggingGripper = GetIsGripperControl(directlyUnder);
         if (OnlyDragWithGripper && !_isDraggingGripper)
         {
            return;
         }
         if (_isDraggingGripper)
         {
            // GetIsGripperControl is the predicate given to FindLastVisualAncestor. The gripper's
            // centre, expressed relative to the clicked container, later serves as the anchor that
            // keeps the gripper under the cursor.
            directlyUnder = directlyUnder.FindLastVisualAncestor<FrameworkElement>(GetIsGripperControl);
            //This operation can fail in some teams scenarios where we're hooking up reorder drag and drop in a grid row and the grid re-creates rows when data gets refreshed
            try
            {
               _gripperLocationInContainer =
                  directlyUnder.TransformToAncestor(_clickedContainer).Transform(new Point(directlyUnder.ActualWidth / 2, directlyUnder.ActualHeight / 2));
            }
            catch (InvalidOperationException)
            {
               return;
            }
         }

         if (StartDragImmediately)
         {
            StartDrag();
            CleanUpReorderInitiation();
         }
         else
         {
            // The press position in panel coordinates, compared with later moves against the drag
            // threshold.
            _initialClickPosition = _itemsPanel.GetRelativeMousePosition();
            _itemsPanel.PreviewMouseMove += OnItemsPanelMouseMove;
         }
      }

      private void CleanUpReorderInitiation()
      {
         _clickedContainer = null;
         if (_itemsPanel != null)
         {
            _itemsPanel.PreviewMouseMove -= OnItemsPanelMouseMove;
         }
      }

      private void OnAttachedElementPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
      {
         CleanUpReorderInitiation();
      }

      /// <summary>
      /// Starts the drag once either axis passes its system minimum. For example, with a vertical
      /// minimum of 4, a press at (10,10) followed by a move to (10,14) starts it. The handler is
      /// then removed, so this happens once per press.
      /// </summary>
      private void OnItemsPanelMouseMove(object sender, MouseEventArgs mouseEventArgs)
      {
         var moveDistance = mouseEventArgs.GetPosition(_itemsPanel);
         if (Math.Abs(_initialClickPosition.X - moveDistance.X) >= SystemParameters.MinimumHorizontalDragDistance ||
             Math.Abs(_initialClickPosition.Y - moveDistance.Y) >= SystemParameters.MinimumVerticalDragDistance)
         {
            StartDrag();
            CleanUpReorderInitiation();
         }
      }

      /// <summary>
      /// The order matters: close any old window, capture and show the new one, nudge the cursor,
      /// convert the gripper anchor, position the window, hide the original and then block in
      /// DoDragDrop until the drop or cancel. The dragged element is both the drag source and the
      /// data.
      /// </summary>
      private void FloatDraggingVisualUnderMouse()
      {
         if (_topLevelContainer == null || _itemsPanel == null)
         {
            return;
         }
         _draggingWindow?.Close();
         _draggingWindow = GetFrozenVisualCopyOfFrameworkElement(_draggingFrameworkElement);
         _draggingWindow.Show();

         // Move the mouse cursor to the exact drag location.
         Point point = ObsaDex.Win32.MouseUtils.GetMousePosition();

         // Nudge the mouse down one point. This fixes a bug where the selected folder item stays in place if you drag it really far
         // fast. That was happening because we relied on the mouse event the FolderItemView_OnLoaded sets up. That registers on
         // mouse down to change the selected Folder/File folder Item. The nudge forces a MouseMove event even if the user is making
         // a super fast drag. 
         User32.SetCursorPos(Convert.ToInt16(point.X), Convert.ToInt16(point.Y + 1));

         if (_isDraggingGripper)
         {
            // The snapshot sits centred with margins and padding inside the window, so the
            // container-relative anchor must be mapped into window coordinates.
            _gripperLocationInContainer = ((FrameworkElement)_draggingWindow.Content).TransformToVisual(_draggingWindow).Transform(_gripperLocationInContainer);
         }

         RenderDraggingVisualUnderMouse();
         _draggingFrameworkElement.Visibility = Visibility.Hidden;

         DragDrop.DoDragDrop(_draggingFrameworkElement, _draggingFrameworkElement, DragDropEffects.None);
         StopFloatingVisual();
      }

      /// <summary>
      /// Renders the target through a VisualBrush at the given DPI, at the origin, so the target's
      /// own offset is dropped. For example, bounds of 100x40 at 144 DPI give a 150x60 pixel bitmap
      /// that still measures 100x40 device-independent units. Null target or empty bounds return
      /// null.
      /// </summary>
      private static BitmapSource CaptureScreen(Visual target, Rect bounds, double dpiX, double dpiY)
      {
         if (target == null)
         {
            return null;
         }

         if (bounds.Height <= 0 || bounds.Width <= 0)
         {
            return null;
         }

         var w = (int)(bounds.Width * dpiX / 96);
         var h = (int)(bounds.Height * dpiY / 96);
         var renderTarget = new RenderTargetBitmap(w, h, dpiX, dpiY, PixelFormats.Pbgra32);
         var drawingVisual = new DrawingVisual();
         using (var context = drawingVisual.RenderOpen())
         {
            var visualBrush = new VisualBrush(target);
            context.DrawRectangle(visualBrush, null, new Rect(new Point(), bounds.Size));
         }
         renderTarget.Render(drawingVisual);
         return renderTarget;
      }

      private void RenderDraggingVisualUnderMouse()
      {
         if (_draggingWindow == null)
         {
            return;
         }

         if (_hostCanScaleForDpiChanges)
         {
            PositionDraggingVisualForMultiDpi();
            return;
         }
         PositionDraggingVisualForSingleDpi();
      }

      /// <summary>
      /// The screen cursor position is converted with ScaleUI.ConvertPixelsToPoints before it is
      /// assigned to Left/Top. Without a gripper the window is centred on the cursor: with a 120x60
      /// window and the cursor at (500,300), Left is 440 and Top is 270.
      /// </summary>
      private void PositionDraggingVisualForSingleDpi()
      {
         Point point = ObsaDex.Win32.MouseUtils.GetMousePosition();
         ScaleUI.ConvertPixelsToPoints(ref point);
         if (_isDraggingGripper)
         {
            _draggingWindow.Left = point.X - _gripperLocationInContainer.X;
            _draggingWindow.Top = point.Y - _gripperLocationInContainer.Y;
         }
         else
         {
            var offset = OffsetFromCenterOfWindowToPoint(_draggingWindow, point);
            _draggingWindow.Left = offset.X;
            _draggingWindow.Top = offset.Y;
         }
      }

      /// <summary>
      /// Stays in screen pixels and scales the anchor by the window's DPI, using the X value for
      /// both axes. For example, a centre anchor of (60,30) at 144 DPI becomes (90,45), and with
      /// the cursor at (500,300) the window moves to (410,255).
      /// </summary>
      private void PositionDraggingVisualForMultiDpi()
      {
         Point point = ObsaDex.Win32.MouseUtils.GetMousePosition();
         var gripper = _isDraggingGripper ? _gripperLocationInContainer : new Point(_draggingWindow.ActualWidth / 2, _draggingWindow.ActualHeight / 2);
         double dpiScale = DpiChecker.GetDpiFromVisual(_draggingWindow).X / 96;
         gripper = new Point(gripper.X * dpiScale, gripper.Y * dpiScale);
         _draggingWindow.MoveWindow(point.X - gripper.X, point.Y - gripper.Y);
      }

      private Vector OffsetFromCenterOfWindowToPoint(Window window, Point point)
      {
         var edge = new Point(window.ActualWidth / 2, window.ActualHeight / 2);
         return new Vector(point.X - edge.X, point.Y - edge.Y);
      }

      /// <summary>
      /// Runs after DoDragDrop returns. CommitSwap is called once per finished drag, after however
      /// many Swap calls happened during it.
      /// </summary>
      private void StopFloatingVisual()
      {
         if (_topLevelContainer == null)
         {
            return;
         }

         FinishDrag();
         _datahost.CommitSwap();
      }

      private void FinishDrag()
      {
         _draggingWindow?.Close();
         _draggingWindow = null;
         _draggingFrameworkElement.Visibility = Visibility.Visible;
      }

      /// <summary>
      /// GetDescendantBounds can differ from the element's layout size, so the margin centres the
      /// image within ActualWidth/ActualHeight. For example, an ActualWidth of 200 with a bounds
      /// width of 180 gives a 10 margin on each side and a window 180+10+10+20=220 wide. The extra
      /// 20 leaves room for the drop shadow.
      /// </summary>
      private Window GetFrozenVisualCopyOfFrameworkElement(FrameworkElement frameworkElement)
      {
         if (frameworkElement == null)
         {
            return null;
         }

         var dpiValues = GetDpiOfVisual(frameworkElement);
         var bounds = VisualTreeHelper.GetDescendantBounds(frameworkElement);
         //We have to snap a copy of the shape with DPI information embedded. The render target bitmap will only have the system default, that would result
         //in the image appearing the same size as it is on other monitors, but on the highest DPI supported on the entire system instead of the current monitor.
         var imageBrush = new ImageBrush(CaptureScreen(frameworkElement, bounds, dpiValues.DpiX, dpiValues.DpiY));
         var rectMargin = new Thickness((frameworkElement.ActualWidth - bounds.Width) / 2, (frameworkElement.ActualHeight - bounds.Height) / 2,
            (frameworkElement.ActualWidth - bounds.Width) / 2, (frameworkElement.ActualHeight - bounds.Height) / 2);
         var rectangle = new Rectangle
         {
            Width = bounds.Width,
            Height = bounds.Height,
            Fill = imageBrush,
            Margin = rectMargin,
         };

         var content = new Grid
         {
            Children = { rectangle },
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
               Direction = 270,
               ShadowDepth = 2,
               BlurRadius = 10,
               Opacity = .5,
            },
         };
         return new Window
         {
            Width = bounds.Width + rectMargin.Left + rectMargin.Right + 20,
            Height = bounds.Height + rectMargin.Top + rectMargin.Bottom + 20,
            SizeToContent = SizeToContent.Manual,
            Content = content,
            WindowStyle = WindowStyle.None,
            ResizeMode = ResizeMode.NoResize,
            AllowsTransparency = true,
            ShowInTaskbar = false,
            Topmost = true,
            Background = Brushes.Transparent,
            IsHitTestVisible = false,
            UseLayoutRounding = true,
         };
      }

      /// <summary>
      /// Fires repeatedly on the drag source during DoDragDrop. Each call moves the window and
      /// tries a swap, so reordering follows the cursor even without DragOver reaching this
      /// control.
      /// </summary>
      private void OnAttachedElementGiveFeedback(object sender, GiveFeedbackEventArgs e)
      {
         e.Handled = true;
         if (_draggingWindow == null)
         {
            return;
         }

         RenderDraggingVisualUnderMouse();
         ReactToFrameworkElementDragOver(_draggingFrameworkElement);
      }

      private struct DpiValues
      {
         public double DpiX;
         public double DpiY;
      }

      /// <summary>
      /// Scales 96 by the device transform, so an M11 of 1.25 gives 120 DPI. Both values stay zero
      /// when the visual is not connected to a presentation source.
      /// </summary>
      private DpiValues GetDpiOfVisual(Visual visual)
      {
         var source = PresentationSource.FromVisual(visual);
         if (source == null)
         {
            return new DpiValues();
         }
         if (source.CompositionTarget == null)
         {
            return new DpiValues();
         }
         double dpiX = 96.0 * source.CompositionTarget.TransformToDevice.M11;
         double dpiY = 96.0 * source.CompositionTarget.TransformToDevice.M22;
         return new DpiValues { DpiX = dpiX, DpiY = dpiY };
      }

      /// <summary>
      /// Hit-tests a 1x1 rectangle at the mouse, in panel coordinates, and rejects it outside the
      /// panel. Each child's bounds are shrunk by 5 on every side, so a child spanning 0 to 100
      /// only matches from 5 to 95; at the seam between two items neither matches.
      /// </summary>
      private FrameworkElement FrameworkElementUnderMouse()
      {
         if (!_hasSetupInitialValues)
         {
            return null;
         }
         var source = PresentationSource.FromVisual(_itemsPanel);
         if (source == null)
         {
            return null;
         }

         Point point = _itemsPanel.GetRelativeMousePosition();

         var mousePositionRect = new Rect(point, new Size(1, 1));
         if (!mousePositionRect.IntersectsWith(_itemsPanel.GetBounds(_itemsPanel)))
         {
            return null;
         }

         return _itemsPanel.Children.OfType<FrameworkElement>().FirstOrDefault(child =>
         {
            Rect bounds = child.GetBounds(_itemsPanel);
            bounds.Inflate(-5, -5);
            return mousePositionRect.IntersectsWith(bounds);
         });
      }

      private void StartDrag()
      {
         // Only this assignment makes the float and stop steps run; they return early while it is
         // null.
         _topLevelContainer = AssociatedObject.FindLastVisualAncestor<Panel>();
         _draggingFrameworkElement = _clickedContainer;
         if (_draggingFrameworkElement == null)
         {
            return;
         }

         if (_isDraggingGripper)
         {
            SetIsGripperDragActive(_draggingFrameworkElement, true);
            //This "lays out" the dragging visual before we capture it as an image to show next to the mouse cursor while dragging.
            //I swear, without this, you get odd sizes for the visual.
            _draggingFrameworkElement.UpdateLayout();
         }
         try
         {
            FloatDraggingVisualUnderMouse();
         }
         finally
         {
            // The flag is reset even when the drag was not a gripper drag, or when floating threw.
            if (_draggingFrameworkElement != null)
            {
               SetIsGripperDragActive(_draggingFrameworkElement, false);
            }
         }
      }

      private void OnAttachedElementDragOver(object sender, DragEventArgs e)
      {
         // Reads the dragged element from the drag data by the FrameworkElement type.
         var draggingFrameworkElement = e.Data.GetData(typeof(FrameworkElement)) as FrameworkElement;
         if (draggingFrameworkElement == null)
         {
            return;
         }

         ReactToFrameworkElementDragOver(draggingFrameworkElement);
      }

      private void ReactToFrameworkElementDragOver(FrameworkElement draggingFrameworkElement)
      {
         FrameworkElement elementUnderMouse = FrameworkElementUnderMouse();
         if (elementUnderMouse == null)
         {
            return;
         }

         // Pointing at the dragged container itself causes no swap.
         if (!Equals(draggingFrameworkElement, elementUnderMouse))
         {
            Swap(draggingFrameworkElement, elementUnderMouse);
         }
      }

      /// <summary>
      /// Permissive when no host or no item data is available; otherwise the host decides from the
      /// item's DataContext.
      /// </summary>
      private bool AllowSwap(FrameworkElement fromVisual)
      {
         var fromVisualData = fromVisual?.DataContext;
         return _datahost == null || fromVisualData == null || _datahost.AllowSwap(fromVisualData);
      }

      /// <summary>
      /// Raises the target above the dragged container and hands both items' DataContexts to the
      /// host, which does the reordering.
      /// </summary>
      private void Swap(FrameworkElement fromVisual, FrameworkElement toVisual)
      {
         Panel.SetZIndex(fromVisual, 0);
         Panel.SetZIndex(toVisual, 1);
         var fromVisualData = fromVisual.DataContext;
         var toVisualData = toVisual.DataContext;
         _datahost.Swap(fromVisualData, toVisualData);
      }
   }
}
