using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Controls;
using RecorderUI.Utilities;
using static ObsaDex.Win32.ScaleUI;

namespace RecorderUI.Behaviors
{
    class ResizeElementBehavior : Behavior<FrameworkElement>, IResizeElementBehavior
    {
        /// <summary>
        /// Handles business logic of resizing an element
        /// </summary>
        private readonly ResizeElementLogic _logic;

        /// <summary>
        /// Property to track if we are listening to mouse activity at the moment.  This will help prevent us
        /// from subscribing 2x.  Subscribing double could happen if the change to the CanResize dependency
        /// property occurs when we are already attached to the AssociatedObject.
        /// </summary>
        private bool _listeningToMouseActivity;
        
        public ResizeElementBehavior()
        {
            _logic = new ResizeElementLogic(this, new ScreenBoundsHelper());
        }

        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            SetMouseActivity(CanResize);

            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            OnDetaching();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            OnAttached();
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            CursorOverride = ResizeCursor.None;
            SetMouseActivity(false);

            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        private void SetMouseActivity(bool listen)
        {
            if (listen && !_listeningToMouseActivity)
            {
                AssociatedObject.MouseDown += AssociatedObject_MouseDown;
                AssociatedObject.MouseMove += AssociatedObject_MouseMove;
                AssociatedObject.MouseUp += AssociatedObject_MouseUp;
                AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;
                _listeningToMouseActivity = true;
            }
            else if (!listen && _listeningToMouseActivity)
            {
                AssociatedObject.MouseDown -= AssociatedObject_MouseDown;
                AssociatedObject.MouseMove -= AssociatedObject_MouseMove;
                AssociatedObject.MouseUp -= AssociatedObject_MouseUp;
                AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
                _listeningToMouseActivity = false;
            }
        }

        private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _logic.MouseDown();
        }

        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            _logic.MouseLeave();
        }

        private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _logic.MouseUp();
        }

        private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            _logic.MouseMove();
        }

        #region IResizeElementBehavior Members

        #region Dependency Property Declarations
        /// <summary>
        /// The minimum width, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public int MinWidth
        {
            get { return this.GetValue<int>(MinWidthProperty); }
            set { this.SetValue(MinWidthProperty, value); }
        }
        /// <summary>
        /// The minimum width, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register("MinWidth", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(64));
        
        /// <summary>
        /// The minimum height, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public int MinHeight
        {
            get { return this.GetValue<int>(MinHeightProperty); }
            set { this.SetValue(MinHeightProperty, value); }
        }
        /// <summary>
        /// The minimum height, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public static readonly DependencyProperty MinHeightProperty = DependencyProperty.Register("MinHeight", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(64));
        
        /// <summary>
        /// The maximum width, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public int MaxWidth
        {
            get { return this.GetValue<int>(MaxWidthProperty); }
            set { this.SetValue(MaxWidthProperty, value); }
        }
        /// <summary>
        /// The maximum width, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public static readonly DependencyProperty MaxWidthProperty = DependencyProperty.Register("MaxWidth", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(1920));
        
        /// <summary>
        /// The maximum height, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public int MaxHeight
        {
            get { return this.GetValue<int>(MaxHeightProperty); }
            set { this.SetValue(MaxHeightProperty, value); }
        }
        /// <summary>
        /// The maximum height, in native resolution pixels, that the element is allowed to resize to
        /// </summary>
        public static readonly DependencyProperty MaxHeightProperty = DependencyProperty.Register("MaxHeight", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(1200));
        
        /// <summary>
        /// The distances, in native resolution pixels, from the edge of the element within which the mouse can 
        /// "grab" the element to resize it.  
        /// </summary>
        public int ResizeMargin
        {
            get { return this.GetValue<int>(ResizeMarginProperty); }
            set { this.SetValue(ResizeMarginProperty, value); }
        }
        /// <summary>
        /// The distances, in native resolution pixels, from the edge of the element within which the mouse can 
        /// "grab" the element to resize it.  
        /// </summary>
        public static readonly DependencyProperty ResizeMarginProperty = DependencyProperty.Register("ResizeMargin", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(15));
        
        /// <summary>
        /// A command that should be performed when the resize operation is begun.  Can be used in conjunction 
        /// with the DragCompleted command to determine the starting and ending position of the resize event.
        /// </summary>
        public ICommand DragStartedCommand
        {
            get { return (ICommand)GetValue(DragStartedCommandProperty); }
            set { SetValue(DragStartedCommandProperty, value); }
        }
        /// <summary>
        /// A command that should be performed when the resize operation is begun.  Can be used in conjunction
        /// with the DragCompleted command to determine the starting and ending position of the resize event.
        /// </summary>
        public static readonly DependencyProperty DragStartedCommandProperty = DependencyProperty.Register("DragStartedCommand", 
            typeof(ICommand), typeof(ResizeElementBehavior), new PropertyMetadata(null));

        /// <summary>
        /// A command that should be performed after the resize operation is completed by the user.  The 
        /// value of a "Select" command should already have the most up-to-date value when a resize 
        /// operation is completed (it has an indirect dependency on the position of the <see cref="ResizeElementBehavior"/>)
        /// </summary>        
        public ICommand DragCompletedCommand
        {
            get { return (ICommand)GetValue(DragCompletedCommandProperty); }
            set { SetValue(DragCompletedCommandProperty, value); }
        }

        /// <summary>
        /// A command that should be performed after the resize operation is completed by the user.  The 
        /// value of a "Select" command should already have the most up-to-date value when a resize 
        /// operation is completed (it has an indirect dependency on the position of the <see cref="ResizeElementBehavior"/>)
        /// </summary>
        public static readonly DependencyProperty DragCompletedCommandProperty = DependencyProperty.Register("DragCompletedCommand", typeof(ICommand), typeof(ResizeElementBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Determines whether or not resize values are rounded to even values.  Some capture devices require this behavior.
        /// </summary>
        public bool SnapToEvenDimensions
        {
            get { return this.GetValue<bool>(SnapToEvenDimensionsProperty); }
            set { this.SetValue(SnapToEvenDimensionsProperty, value); }
        }

        /// <summary>
        /// Determines whether or not resize values are rounded to even values.  Some capture devices require this behavior.
        /// </summary>
        public static readonly DependencyProperty SnapToEvenDimensionsProperty = DependencyProperty.Register("SnapToEvenDimensions", typeof(bool),
            typeof(ResizeElementBehavior), new PropertyMetadata(true));
                
        /// <summary>
        /// Dependency property to check if we are currently in the process of resizing the element.
        /// </summary>
        public bool IsResizing
        {
            get { return this.GetValue<bool>(IsResizingProperty); }
            set { this.SetValue(IsResizingProperty, value); }
        }

        /// <summary>
        /// Dependency property to check if we are currently in the process of resizing the element.
        /// </summary>
        public static readonly DependencyProperty IsResizingProperty = DependencyProperty.Register("IsResizing", typeof(bool), typeof(ResizeElementBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Determines whether or not we should subscribe to mouse activity and respond appropriately in order to
        /// resize the element.  
        /// </summary>
        public bool CanResize
        {
            get { return this.GetValue<bool>(CanResizeProperty); }
            set { SetValue(CanResizeProperty, value); }
        }

        /// <summary>
        /// Determines whether or not we should subscribe to mouse activity and respond appropriately in order to
        /// resize the element.  
        /// </summary>
        public static readonly DependencyProperty CanResizeProperty = DependencyProperty.Register("CanResize", typeof(bool), 
            typeof(ResizeElementBehavior), new PropertyMetadata(true, OnCanResizeChanged));

        private static void OnCanResizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (ResizeElementBehavior)d;
            if (behavior?.AssociatedObject != null)
            {
                behavior.SetMouseActivity((bool)e.NewValue);
            }
        }

        private ResizeCursor _cursorOverride;

        public ResizeCursor CursorOverride
        {
            get { return _cursorOverride; }
            set
            {
                _cursorOverride = value;
                Mouse.OverrideCursor = ToCursor(value);
            }
        }

        private static Cursor ToCursor(ResizeCursor cursor)
        {
            switch (cursor)
            {
                case ResizeCursor.SizeWE: return Cursors.SizeWE;
                case ResizeCursor.SizeNS: return Cursors.SizeNS;
                case ResizeCursor.SizeAll: return Cursors.SizeAll;
                case ResizeCursor.SizeNWSE: return Cursors.SizeNWSE;
                case ResizeCursor.SizeNESW: return Cursors.SizeNESW;
                default: return null;
            }
        }

        public double MinimumHorizontalDragDistance => SystemParameters.MinimumHorizontalDragDistance;

        public double MinimumVerticalDragDistance => SystemParameters.MinimumVerticalDragDistance;

        #region Force Ratio dependency properties
        /// <summary>
        /// Determines whether or not the 1:1 ratio can be forced by the modifier keys.  None disables this feature
        /// </summary>
        public ModifierKeys Force1X1Modifiers
        {
            get { return this.GetValue<ModifierKeys>(Force1X1ModifiersProperty); }
            set { this.SetValue(Force1X1ModifiersProperty, value); }
        }

        /// <summary>
        /// Determines whether or not the 1:1 ratio can be forced by the modifier keys.  None disables this feature
        /// </summary>
        public static readonly DependencyProperty Force1X1ModifiersProperty = DependencyProperty.Register("Force1X1Modifiers",
            typeof(ModifierKeys), typeof(ResizeElementBehavior), new PropertyMetadata(ModifierKeys.None));

        /// <summary>
        /// Determines whether or not the 16:9 ratio can be forced by the modifier keys.  None disables this feature.
        /// </summary>
        public ModifierKeys Force16X9Modifiers
        {
            get { return this.GetValue<ModifierKeys>(Force16X9ModifiersProperty); }
            set { this.SetValue(Force16X9ModifiersProperty, value); }
        }

        /// <summary>
        /// Determines whether or not the 16:9 ratio can be forced by the modifier keys.  None disables this feature.
        /// </summary>
        public static readonly DependencyProperty Force16X9ModifiersProperty = DependencyProperty.Register("Force16X9Modifiers",
            typeof(ModifierKeys), typeof(ResizeElementBehavior), new PropertyMetadata(ModifierKeys.None));

        /// <summary>
        /// Determines whether or not the 4:3 ratio can be forced by the modifier keys.  None disables this feature.
        /// </summary>
        public ModifierKeys Force4X3Modifiers
        {
            get { return this.GetValue<ModifierKeys>(Force4X3ModifiersProperty); }
            set { this.SetValue(Force4X3ModifiersProperty, value); }
        }

        /// <summary>
        /// Determines whether or not the 4:3 ratio can be forced by the modifier keys.  None disables this feature.
        /// </summary>
        public static readonly DependencyProperty Force4X3ModifiersProperty = DependencyProperty.Register("Force4X3Modifiers",
            typeof(ModifierKeys), typeof(ResizeElementBehavior), new PropertyMetadata(ModifierKeys.None));

        public bool EnableScalingRestriction
        {
            get { return this.GetValue<bool>(EnableScalingRestrictionProperty); }
            set { this.SetValue(EnableScalingRestrictionProperty, value); }
        }

        public static readonly DependencyProperty EnableScalingRestrictionProperty = DependencyProperty.Register("EnableScalingRestriction",
            typeof(bool), typeof(ResizeElementBehavior), new PropertyMetadata(false));
        #endregion

        public bool Force1X1Ratio
        {
            get { return ModifiersPressed(Force1X1Modifiers); }
        }

        public bool Force16X9Ratio
        {
            get { return ModifiersPressed(Force16X9Modifiers); }
        }

        public bool Force4X3Ratio
        {
            get { return ModifiersPressed(Force4X3Modifiers); }
        }

        private static bool ModifiersPressed(ModifierKeys keys)
        {
            return keys != ModifierKeys.None && Keyboard.Modifiers == keys;
        }

        /// <summary>
        /// Determines the mouse position in native resolution pixel coords
        /// </summary>
        /// <returns>native resolution pixel coords</returns>
        public Point GetMousePostion()
        {
#pragma warning disable 0618
            Point topLeft = AssociatedObject.PointToScreen(Mouse.GetPosition(AssociatedObject));
#pragma warning restore 0618
            return topLeft;
        }

        public Rect ElementPosition
        {
            get
            {
                //the implementation of this property must round 
                //down to the nearest whole screenpixel.  Because of that, we are going to convert the ScaleUI
                //points into pixels using PointToPixelTransform.TransformBounds.
                var rect = new Rect(AssociatedObject.GetValue<double>(Canvas.LeftProperty), AssociatedObject.GetValue<double>(Canvas.TopProperty),
                                    AssociatedObject.ActualWidth, AssociatedObject.ActualHeight);
                return PointToPixelTransform.TransformBounds(rect);
            }
            set
            {
                var rect = PixelToPointTransform.TransformBounds(value);
                AssociatedObject.SetValue(Canvas.LeftProperty, rect.Left);
                AssociatedObject.SetValue(Canvas.TopProperty, rect.Top);
                AssociatedObject.Width = rect.Width;
                AssociatedObject.Height = rect.Height;
            }
        }

        public void CaptureMouse()
        {
            AssociatedObject?.CaptureMouse();
        }

        public void ReleaseMouseCapture()
        {
            AssociatedObject?.ReleaseMouseCapture();
        }

        public void FireDragStarted()
        {
            DragStartedCommand?.Execute(null);
        }

        public void FireDragCompleted(Rect rect)
        {
            DragCompletedCommand?.Execute(PixelToPointTransform.TransformBounds(rect));
        }
        #endregion

        #endregion
    }
}
