/*
 * After every layout pass of the Track, its current Thumb, if any, is passed to AnimateVisual from
 * AnimatorBase before the base class handles the same event.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System;

namespace WPFCommonControls.AttachedBehaviors;

public class TrackThumbAnimator : AnimatorBase<Track>
{
    protected override void AttachedElementLayoutUpdated( object sender, EventArgs e )
    {
        if( AttachedElement == null )
        {
            return;
        }

        var thumb = AttachedElement.Thumb;
        if( thumb == null )
        {
            base.AttachedElementLayoutUpdated( sender, e );
            return;
        }

        AnimateVisual( thumb );

        base.AttachedElementLayoutUpdated( sender, e );
    }
}
