/*
 * Names the kinds of window that IWindowFactory.GetWindow can be asked to produce.
 */
namespace Identity.Product.UI.Interfaces
{
    public enum WindowType
    {
        /// <summary>
        /// NotUsed.
        /// </summary>
        Account,

        Identity,

        Message,

        Selection
    }
}
