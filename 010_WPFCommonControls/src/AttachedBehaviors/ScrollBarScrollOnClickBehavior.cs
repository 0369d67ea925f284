/*
 * Turns a press on a ScrollBar's track, away from its thumb, into one page of scrolling in the
 * ScrollViewer that contains the bar. The handler finds the Track in the bar's visual tree and the
 * nearest ScrollViewer above it. It then scales the press position onto the scrolled content and
 * compares it with the current offset to choose the direction.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors;

/// <summary>
/// Behavior to trigger a page event in a parent ScrollViewer when the
/// ScrollBar portion is clicked, but not dragging the Thumb.
/// </summary>
internal class ScrollBarScrollOnClickBehavior : Behavior<ScrollBar>
{
    private ScrollBar _attachedBar;

    protected override void OnAttached()
    {
        _attachedBar = AssociatedObject;

        _attachedBar.PreviewMouseLeftButtonDown += OnAttachedBarMouseLeftButtonDown;

        base.OnAttached();
    }

    protected override void OnDetaching()
    {
        _attachedBar.PreviewMouseLeftButtonDown -= OnAttachedBarMouseLeftButtonDown;

        base.OnDetaching();
    }

    private void OnAttachedBarMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
    {
        var track = _attachedBar.FindChildInVisualTree<Track>();

        //if track is null, either init needs to be delayed, or not a normal ScrollBar.
        if( track == null )
        {
            return;
        }

        var thumb = track.Thumb;

        //If on the Thumb vs the "body" of the bar, leave this behavior idle.
        if( thumb == null || thumb.IsMouseOver )
        {
            return;
        }

        var scrollViewer = _attachedBar.FindVisualAncestor<ScrollViewer>();
        if( scrollViewer == null )
        {
            return;
        }

        // The position is taken relative to the ScrollViewer, not the bar, so the ratio below uses
        // the viewer's size.
        var clickPosition = e.GetPosition( scrollViewer );

        if( _attachedBar.Orientation == Orientation.Vertical )
        {
            // The click's share of the viewport height is mapped onto the full extent and compared
            // with the offset. For example, a press at Y 150 in a viewer 200 high with an extent
            // of 1000 maps to 750, which is past an offset of 300, so it pages down; with an
            // offset of 800 it would page up.
            if( clickPosition.Y / scrollViewer.ActualHeight * scrollViewer.ExtentHeight > scrollViewer.VerticalOffset )
            {
                scrollViewer.PageDown();
                return;
            }
            else
            {
                scrollViewer.PageUp();
                return;
            }
        }
        else //Horizontal
        {
            if( clickPosition.X / scrollViewer.ActualWidth * scrollViewer.ExtentWidth > scrollViewer.HorizontalOffset )
            {
                scrollViewer.PageRight();
                return;
            }
            else
            {
                scrollViewer.PageLeft();
                return;
            }
        }
    }
}
