namespace Identity.Product.UI.Interfaces
{
    public interface IWindowFactory
    {
        /// <summary>
        /// Acquires a product-specific IWindow
        /// </summary>
        /// <param name="type">Type of the window to get (Identity, Message, etc)</param>
        /// <returns>IWindow for the provided window type</returns>
        IWindow GetWindow(WindowType type);
    }
}
