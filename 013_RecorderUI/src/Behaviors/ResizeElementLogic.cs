using System;
using System.Windows;
using MonitorAware.Models;
using RecorderUI.Utilities;
using static ObsaDex.Win32.ScaleUI;
using WPFCommonControls;

namespace RecorderUI.Behaviors
{
    /// <summary>
    /// Houses the logic that was once contained in ResizeElementBehavior.  By moving it out into a new class, we can
    /// perform isolated unit tests on the logic
    /// </summary>
    public class ResizeElementLogic
    {
        private readonly IResizeElementBehavior _behavior;

        private readonly ScreenBoundsHelper _screenBounds;

        /// <summary>
        /// Keeps track of where the mouse was when the user first clicked the mouse button, in native resolution pixel coords
        /// </summary>
        private Point _mouseStartPosition;

        /// <summary>
        /// Keeps track of whether or not we are "ready" to drag.  Ready to drag is turned on when the first mouse button
        /// down is detected and will remain active until the element is actually dragged, or we return to the original
        /// mouse down point (i.e., the down and up events are in the same location)
        /// </summary>
        private bool _preparingToDrag;

        /// <summary>
        /// Keeps track of whether or not we have actually dragged the element
        /// </summary>
        private bool _dragStarted;

        private Rect _startResizeRect = Rect.Empty;
        private Direction _resizeDirection = Direction.None;

        public ResizeElementLogic(IResizeElementBehavior behavior, ScreenBoundsHelper screenBoundsHelper)
        {
            _behavior = behavior;
            _screenBounds = screenBoundsHelper;
        }

        public void MouseDown()
        {
            if(_preparingToDrag || _dragStarted)
            {
                //if we already think that we are preparing to drag or
                //have already dragged, then we may have missed a mouse up event 
                //(i.e., the user must have released the mouse while the mouse was outside
                //the process/window.  Just to be safe, we should make sure that we
                //reset everything by simulating an up event.
                MouseUp();
            }

            //keep track of the mouse starting position and actual rectangle size
            _mouseStartPosition = _behavior.GetMousePostion();
            _startResizeRect = _behavior.ElementPosition;

            //see if we are actually in a resizing location
            _resizeDirection = GetResizeDirection(_mouseStartPosition, _startResizeRect);

            var isResizing = _resizeDirection != Direction.Any;
            _behavior.IsResizing = isResizing;
            if (isResizing)
            {
                _dragStarted = true;
                _behavior.FireDragStarted();
            }
            else
            {
                _preparingToDrag = true;
            }

            _behavior.CaptureMouse();
        }

        public void MouseUp()
        {
            if (!_preparingToDrag && !_dragStarted)
            {
                return;
            }

            _behavior.CursorOverride = ResizeCursor.None;
            _resizeDirection = Direction.None;
            _behavior.IsResizing = false;
            _behavior.ReleaseMouseCapture();

            if (_dragStarted)
            {
                _behavior.FireDragCompleted(_behavior.ElementPosition);
            }

            //reset variables so we are ready to drag again
            _preparingToDrag = _dragStarted = false;
        }

        /// <summary>
        /// When the mouse leaves the AssociatedObject's area, we want to reset the OverrideCursor back to its
        /// default state
        /// </summary>
        public void MouseLeave()
        {
            _behavior.CursorOverride = ResizeCursor.None;
        }

        public void MouseMove()
        {
            //raw vectors are screen coordinates in native resolution pixels
            var mousePoint = _behavior.GetMousePostion();
            var rectangle = _behavior.ElementPosition;

            if (_resizeDirection == Direction.None)
            {
                UpdateCursor(mousePoint, rectangle);
                return;
            }

            var pxDragDelta = mousePoint - _mouseStartPosition;

            //check to make sure that the drag has begun
            if (!_dragStarted)
            {
                if (!_preparingToDrag)
                {
                    return;
                }

                if (Math.Abs(pxDragDelta.X) >= _behavior.MinimumHorizontalDragDistance ||
                    Math.Abs(pxDragDelta.Y) >= _behavior.MinimumVerticalDragDistance)
                {
                    _dragStarted = true;
                    _behavior.FireDragStarted();
                }
                else
                {
                    return;
                }
            }
            if (_resizeDirection == Direction.Any)
            {
                var newLocation1 = new Rect(_startResizeRect.TopLeft + pxDragDelta,
                                            new Size(_startResizeRect.Width, _startResizeRect.Height));

                _behavior.ElementPosition = _screenBounds.FitInsideVirtualScreenPixels(newLocation1);
                return;
            }

            Point fixedPoint;
            switch (_resizeDirection)
            {
                case Direction.NorthWest:
                    fixedPoint = _startResizeRect.BottomRight;
                    break;
                case Direction.West:
                case Direction.SouthWest:
                    fixedPoint = _startResizeRect.TopRight;
                    break;
                case Direction.North:
                case Direction.NorthEast:
                    fixedPoint = _startResizeRect.BottomLeft;
                    break;
                default:
                    fixedPoint = _startResizeRect.TopLeft;
                    break;
            }

            //check if a aspect ratio is required by the resize operation
            double? ratio = null;
            if (_behavior.Force4X3Ratio)
            {
                ratio = 4.0 / 3.0;
            }
            else if (_behavior.Force1X1Ratio)
            {
                ratio = 1.0;
            }
            else if (_behavior.Force16X9Ratio)
            {
                ratio = 16.0 / 9.0;
            }
            var newWidth = Math.Abs(fixedPoint.X - mousePoint.X);
            var newHeight = Math.Abs(fixedPoint.Y - mousePoint.Y);

            if (_resizeDirection == Direction.North || _resizeDirection == Direction.South)
            {
                newWidth = ratio != null ? newHeight * ratio.Value : _startResizeRect.Width;
            }
            else if (_resizeDirection == Direction.West || _resizeDirection == Direction.East)
            {
                newHeight = ratio != null ? newWidth / ratio.Value : _startResizeRect.Height;
            }
            else if (ratio != null)
            {
                //case where we forced a ratio during a drag (i.e., shift/ctrl/alt were pressed at time of drag)
                if (Math.Abs(newWidth / newHeight) > ratio.Value) //if enough pixels that it covers vertical range but not horizontal, then fit based on vertical
                {
                    newHeight = newWidth / ratio.Value;
                }
                else
                {
                    newWidth = newHeight * ratio.Value;
                }
            }

            //enforce the minimum height and width if appropriate
            newWidth = Math.Max(Math.Min(newWidth, _behavior.MaxWidth), _behavior.MinWidth);
            newHeight = Math.Max(Math.Min(newHeight, _behavior.MaxHeight), _behavior.MinHeight);
            
            //enforce minimum element separation for scaled video requirements for modern capture devices
            if (_behavior.EnableScalingRestriction)
            {
                var newSize = _screenBounds.EnforceScaledSizeMinimumPixels(new Size(newWidth, newHeight));
                newHeight = newSize.Height;
                newWidth = newSize.Width;
            }

            //snap to even dimensions
            if (_behavior.SnapToEvenDimensions)
            {
                //Math.Round in .NET use's "Bankers rounding" (i.e., it rounds 5.5 to 6 and 6.5 to 6).  
                //The following calculation of newWidth and newHeight work outside that paradigm,
                //but they also won't have any significant adverse impact, either.
                newWidth = Math.Round(0.499 + newWidth/2)*2;
                newHeight = Math.Round(0.499 + newHeight/2)*2;
            }

            var left = _startResizeRect.Left;
            var top = _startResizeRect.Top;

            if (_resizeDirection != Direction.North && _resizeDirection != Direction.South)
            {
                left = mousePoint.X < fixedPoint.X ? fixedPoint.X - newWidth : fixedPoint.X;
            }

            if (_resizeDirection != Direction.West && _resizeDirection != Direction.East)
            {
                top = mousePoint.Y < fixedPoint.Y ? fixedPoint.Y - newHeight : fixedPoint.Y;
            }

            var newLocation = new Rect(left, top, newWidth, newHeight);
            _behavior.ElementPosition = _screenBounds.FitInsideVirtualScreenPixels(newLocation);
        }

        /// <summary>
        ////  Redetermines the cursor override based on the mouse poistion relative to the specified rectangle.
        /// </summary>
        /// <param name="mousePostion">new mouse position in absolute virtual desktop native resolution pixel coords</param>
        /// <param name="rectangle">the rectangle we're use to evaluate the "grabbing/resizing" space of the mouse</param>
        private void UpdateCursor(Point mousePostion, Rect rectangle)
        {
            switch (GetResizeDirection(mousePostion, rectangle))
            {
                case Direction.West:
                case Direction.East:
                    _behavior.CursorOverride = ResizeCursor.SizeWE;
                    break;

                case Direction.North:
                case Direction.South:
                    _behavior.CursorOverride = ResizeCursor.SizeNS;
                    break;

                case Direction.Any:
                    _behavior.CursorOverride = ResizeCursor.SizeAll;
                    break;

                case Direction.NorthWest:
                case Direction.SouthEast:
                    _behavior.CursorOverride = ResizeCursor.SizeNWSE;
                    break;

                case Direction.NorthEast:
                case Direction.SouthWest:
                    _behavior.CursorOverride = ResizeCursor.SizeNESW;
                    break;
            }
        }

        /// <summary>
        /// Determines whether or not we should be resizing the rectangle and in which direction.  The logic for this
        /// region determination was borrowed from https://msdn.microsoft.com/en-us/library/ey80d87d(v=vs.110).aspx,
        /// though various modifications have been made to the code.
        /// </summary>
        /// <param name="absoluteMousePosition">current mouse postion in absolute desktop space (should be native resolution pixels)</param>
        /// <param name="rectangle">describes the position of the element we are checking to find the mouse postion
        /// relative to.  Note that unexpected behaviors may occur if the mouse position isn't considered within
        /// the absolute bounds of this rectangle.</param>
        /// <returns>determines whether or not resizing should be allowed</returns>
        private Direction GetResizeDirection(Point absoluteMousePosition, Rect rectangle)
        {
            var relativeMousePosition = new Point(absoluteMousePosition.X - rectangle.Left, absoluteMousePosition.Y - rectangle.Top);

            //using Math.Min protects against scenarios where the MouseMargin exceeds the rectangle hieght/width
            var resizeDirectionMarginWidth = Math.Min(_behavior.ResizeMargin, rectangle.Width / 2);
            var resizeDirectionMarginHeight = Math.Min(_behavior.ResizeMargin, rectangle.Height / 2);

            //starting check from the upper left, see if the mouse is in the left area
            if (relativeMousePosition.X < resizeDirectionMarginWidth)
            {
                //upper left corner
                if (relativeMousePosition.Y < resizeDirectionMarginHeight)
                    return Direction.NorthWest;

                //bottom left corner
                if (relativeMousePosition.Y > rectangle.Height - resizeDirectionMarginHeight)
                    return Direction.SouthWest;

                //middle left
                return Direction.West;
            }

            //right region?
            if (relativeMousePosition.X > rectangle.Width - resizeDirectionMarginWidth)
            {
                //upper right corner
                if (relativeMousePosition.Y < resizeDirectionMarginHeight)
                    return Direction.NorthEast;

                //bottom right corner
                if (relativeMousePosition.Y > rectangle.Height - resizeDirectionMarginHeight)
                    return Direction.SouthEast;

                //middle right
                return Direction.East;
            }

            //top making it here, the mouse is within the width of the element
            if (relativeMousePosition.Y < resizeDirectionMarginHeight)
                return Direction.North;

            //bottom?
            if (relativeMousePosition.Y > rectangle.Height - resizeDirectionMarginHeight)
                return Direction.South;

            //if we made it here, then the resize logic should drag the whole rectangle around rather than
            //resizing
            return Direction.Any;
        }
    }
}
