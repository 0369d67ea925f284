using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Identity.Product.UI.Controls
{
    public class KeyEntryValidationArgs : RoutedEventArgs
    {
        public KeyEntryValidationArgs(RoutedEvent @event) : base(@event)
        {
        }

        public string CurrentText { get; set; }

        public bool ValidationErrors { get; set; }
    }

    /// <summary>
    /// Interaction logic for KeyEntryControl.xaml
    /// </summary>
    public partial class KeyEntryControl
    {
        /// <summary>
        /// A routedEvent used to control the validation of the daily-key textbox. If the /model indicates errors,
        /// this event is raised to provide a back channel to the View so any controls can be updated.
        /// </summary>
        public static readonly RoutedEvent ValidationErrorsEvent = EventManager.RegisterRoutedEvent(
            "ValidationErrors", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(KeyEntryControl));

        /// <summary>
        /// The handler to hook onto the ValidationErrorsEvent to allow the control to track validation errors.
        /// </summary>
        public event RoutedEventHandler ValidationErrors
        {
            add => AddHandler(ValidationErrorsEvent, value);
            remove => RemoveHandler(ValidationErrorsEvent, value);
        }

        /// <summary>
        /// Raises the ValidationErrorsEvent
        /// </summary>
        /// <param name="bValidationErrors">
        /// a bool indicating whether validation errors exist.
        /// </param>
        /// <param name="currentText">
        /// Text currently in the textbox when the event was fired.
        /// </param>
        private void RaiseValidationErrorsEvent(bool bValidationErrors, string currentText = "")
        {
            var args = new KeyEntryValidationArgs(ValidationErrorsEvent)
            {
                CurrentText = currentText,
                ValidationErrors = bValidationErrors
            };

            RaiseEvent(args);
        }

        public KeyEntryControl()
        {
            InitializeComponent();
        }

        private void KeyTextbox_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            var textbox = sender as DependencyObject;

            RaiseValidationErrorsEvent(Validation.GetErrors(textbox).Any());
        }

        private void KeyTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = (TextBox)sender;
            var dependencyobject = (DependencyObject)sender;

            RaiseValidationErrorsEvent(Validation.GetErrors(dependencyobject).Any(), textbox.Text);
        }
    }
}
