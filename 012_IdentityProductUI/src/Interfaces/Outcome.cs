namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// A more detailed boolean used to note that a selection window may return something other
    /// than positive/negative feedback.
    /// </summary>
    public enum Outcome
    {
        /// <summary>
        /// Used in the EventArgs to note that no outcome was recorded
        /// </summary>
        Undefined,

        /// <summary>
        /// WindowFactory.ShowModal() return value to note that the user
        /// finished using the window and performed no special actions
        /// </summary>
        Closed,

        /// <summary>
        /// USed to note that the user canceled an action, but did not perform
        /// a positive or negative response (i.e. a user clicks [X] or hits Cancel)
        /// </summary>
        Canceled,

        /// <summary>
        /// WindowFactory.ShowModal() return value to note that the user
        /// refused to take some action on a 'positive/negative' message box
        /// </summary>
        Refused,

        /// <summary>
        /// WindowFactory.ShowModal() return value to note that the user encountered an error
        /// </summary>
        Error,
    }
}
