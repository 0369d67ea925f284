/*
 * A trigger action that makes its target popup recompute its screen position by nudging
 * HorizontalOffset by one and then restoring it, deferred through the dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Action for the Popup control that will cause the popup to reposition
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.TargetedTriggerAction{System.Windows.Controls.Primitives.Popup}" />
    public class RepositionPopupAction : TargetedTriggerAction<Popup>
    {
        /// <summary>
        /// Invokes the action.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            if (Target == null) return;

            // Popup will not reposition if you're dragging something, but if you change the horizontal offset by a little amount then set it back it will reposition.
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Restoring the saved value leaves the offset where it was, so only the two
                    // property changes matter. BeginInvoke runs them after the work already queued
                    // on the dispatcher.
                    double oldOffset = Target.HorizontalOffset;
                    Target.HorizontalOffset += 1;
                    Target.HorizontalOffset = oldOffset;
                }));
        }
    }
}
