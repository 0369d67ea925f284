/*
 * Tracks whether the attached element lies wholly inside the bounds of its nearest ItemsControl
 * ancestor, and runs a command whenever that flag changes. OnAttached finds the ancestor once.
 * After that, Loaded hooks the ancestor's SizeChanged and the element's own LayoutUpdated to
 * Update, while Unloaded unhooks them and forces the flag to false. Update compares the two
 * rectangles in the ancestor's coordinates. The flag's change callback then executes
 * VisibilityChangedCommand with VisiblityChangedCommandParameter.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors
{
    public class ItemVisibleInItemsControlBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The change callback runs only when the stored value actually differs, so the command
        /// fires on transitions and not on every pass that recomputes the same answer.
        /// </summary>
        public static readonly DependencyProperty IsVisibleInItemsControlProperty =
            DependencyProperty.Register("IsVisibleInItemsControl", typeof(bool), typeof(ItemVisibleInItemsControlBehavior),
             new PropertyMetadata(false, OnIsVisibleInItemsControlChanged));

        public static readonly DependencyProperty VisibilityChangedCommandProperty =
            DependencyProperty.Register("VisibilityChangedCommand", typeof(ICommand), typeof(ItemVisibleInItemsControlBehavior),
             new PropertyMetadata(null));

        public static readonly DependencyProperty VisiblityChangedCommandParameterProperty =
            DependencyProperty.Register("VisiblityChangedCommandParameter", typeof(object), typeof(ItemVisibleInItemsControlBehavior),
             new PropertyMetadata(null));

        private ItemsControl _parent;

        public bool IsVisibleInItemsControl
        {
            get { return (bool)GetValue(IsVisibleInItemsControlProperty); }
            set { SetValue(IsVisibleInItemsControlProperty, value); }
        }

        static void OnIsVisibleInItemsControlChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (ItemVisibleInItemsControlBehavior)sender;
            behavior.OnIsVisibleInItemsControlChanged();
        }

        private void OnIsVisibleInItemsControlChanged()
        {
            VisibilityChangedCommand?.Execute(VisiblityChangedCommandParameter);
        }


        public ICommand VisibilityChangedCommand
        {
            get { return (ICommand)GetValue(VisibilityChangedCommandProperty); }
            set { SetValue(VisibilityChangedCommandProperty, value); }
        }

        public object VisiblityChangedCommandParameter
        {
            get { return GetValue(VisiblityChangedCommandParameterProperty); }
            set { SetValue(VisiblityChangedCommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            // Without an ItemsControl ancestor the behavior stays inert: no handlers are hooked
            // and base.OnAttached is skipped, which is why OnDetaching checks _parent before
            // unhooking.
            _parent = AssociatedObject.FindVisualAncestor<ItemsControl>();
            if (_parent == null)
            {
                return;
            }

            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;

            base.OnAttached();
            // This returns at once if the element is not loaded yet, and the Loaded handler
            // repeats the check.
            this.Update(this, new EventArgs());
        }

        protected override void OnDetaching()
        {
            if (_parent != null)
            {
                AssociatedObject.Loaded -= AssociatedObject_Loaded;
                AssociatedObject.Unloaded -= AssociatedObject_Unloaded;

                _parent.SizeChanged -= Update;
                AssociatedObject.LayoutUpdated -= Update;
            }
            base.OnDetaching();
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            _parent.SizeChanged += Update;
            // LayoutUpdated is raised after layout passes anywhere in the tree, so it catches item
            // moves that do not resize the ancestor.
            AssociatedObject.LayoutUpdated += Update;
            this.Update(this, new EventArgs());
        }

        void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            _parent.SizeChanged -= Update;
            AssociatedObject.LayoutUpdated -= Update;
            // Setting false executes the command if the item was last reported visible.
            this.IsVisibleInItemsControl = false;
        }


        private void Update(object sender, EventArgs e)
        {
            if (!AssociatedObject.IsLoaded)
            {
                return;
            }

            var associatedBounds = AssociatedObject.GetBounds(_parent);
            var parentBounds = _parent.GetBounds(_parent);

            // Rect.Contains needs the whole item inside, so a partly clipped item counts as not
            // visible. For example, with an ancestor at 0,0 sized 200x100 and an item at y 90 with
            // height 30, the item ends at 120, which gives false.
            IsVisibleInItemsControl = parentBounds.Contains(associatedBounds);
        }

    }
}
