/*
 * On each layout pass of the attached panel, every current child is handed to the inherited
 * AnimateVisual, and the base LayoutUpdated handling runs afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Animator class that animates the visual children in Panel objects when the Panel is laid out
    /// </summary>
    /// <seealso cref="WPFCommonControls.AttachedBehaviors.AnimatorBase{System.Windows.Controls.Panel}" />
    public class PanelAnimator : AnimatorBase<Panel>
    {
        /// <summary>
        /// Handles the <see cref="UIElement.LayoutUpdated"/> event of the AttachedElement
        /// </summary>
        protected override void AttachedElementLayoutUpdated(object sender, EventArgs e)
        {
            // Children is a UIElementCollection, so the cast to UIElement always succeeds.
            foreach (var child in AttachedElement.Children)
                AnimateVisual((UIElement)child);
            base.AttachedElementLayoutUpdated(sender, e);
        }
    }
}
