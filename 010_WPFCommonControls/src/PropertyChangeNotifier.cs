using System;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls
{
    /// <summary>Raises ValueChanged whenever a dependency property of another object changes, through a one-way binding.</summary>
    public sealed class PropertyChangeNotifier : DependencyObject
    {
        private static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(PropertyChangeNotifier), new FrameworkPropertyMetadata(null, OnValuePropertyChanged));

        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property)
        {
            var binding = new Binding { Path = new PropertyPath(property), Mode = BindingMode.OneWay, Source = propertySource };
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        public event EventHandler ValueChanged;

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var notifier = (PropertyChangeNotifier)d;
            notifier.ValueChanged?.Invoke(notifier, EventArgs.Empty);
        }
    }
}
