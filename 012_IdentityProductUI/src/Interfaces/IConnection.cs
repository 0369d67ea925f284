namespace Identity.Product.UI.Interfaces
{
    public interface IConnection
    {
        /// <summary>
        /// Determines if an internet connection is available.
        /// (Does not indicate the availability of any specific endpoint.)
        /// </summary>
        /// <returns>True if the internet connection is available, otherwise, false.</returns>
        bool Available();
    }
}
