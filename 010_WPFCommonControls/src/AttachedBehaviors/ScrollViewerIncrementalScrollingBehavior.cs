/*
 * Keeps a ScrollViewer's vertical offset on whole multiples of ScrollIncrement. Every
 * ScrollChanged event, and every change to the increment, rounds the current offset to the nearest
 * multiple and scrolls there. That scroll raises ScrollChanged again, but the offset is then
 * already a multiple, so rounding leaves it unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class ScrollViewerIncrementalScrollingBehavior : Behavior<ScrollViewer>
{
    public static readonly DependencyProperty ScrollIncrementProperty = DependencyProperty.Register(
        nameof(ScrollIncrement),
        typeof( double ),
        typeof( ScrollViewerIncrementalScrollingBehavior ),
        new PropertyMetadata( 1D, OnScrollIncrementChanged ) );

    private ScrollViewer _attachedScrollViewer;

    public double ScrollIncrement
    {
        get => (double)GetValue( ScrollIncrementProperty );
        set => SetValue( ScrollIncrementProperty, value );
    }

    private static void OnScrollIncrementChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
    {
        ( (ScrollViewerIncrementalScrollingBehavior)sender ).UpdateScrollViewerOffset();
    }

    protected override void OnAttached()
    {
        _attachedScrollViewer = AssociatedObject;

        _attachedScrollViewer.ScrollChanged += OnAttachedScrollViewerScrollChanged;

        base.OnAttached();
    }

    protected override void OnDetaching()
    {
        _attachedScrollViewer.ScrollChanged -= OnAttachedScrollViewerScrollChanged;
        base.OnDetaching();
    }

    private void OnAttachedScrollViewerScrollChanged( object sender, ScrollChangedEventArgs e )
    {
        UpdateScrollViewerOffset();
    }

    private void UpdateScrollViewerOffset()
    {
        // With ScrollIncrement 10, an offset of 23 gives 2.3, rounded to 2, so 20. Math.Round
        // rounds halves to even by default, so 25 goes to 20 and 35 to 40. The null check covers
        // an increment set before attachment.
        _attachedScrollViewer?.ScrollToVerticalOffset(
            Math.Round( _attachedScrollViewer.VerticalOffset / ScrollIncrement ) * ScrollIncrement );
    }
}
