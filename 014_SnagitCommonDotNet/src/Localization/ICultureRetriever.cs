namespace SnagitCommonDotNet.Localization
{
    using System.Globalization;

    /// <summary>
    /// Interface for retrieving os and process cultures
    /// </summary>
    public interface ICultureRetriever
    {
        /// <summary>
        /// Gets the current operating system user interface culture.
        /// </summary>
        /// <returns> CultureInfo object representing the local machine's culture return by System.Globalization.CultureInfo.Current</returns>
        CultureInfo GetLocalMachineCultureInfo();

        /// <summary>
        /// Gets the current application user interface culture.
        /// </summary>
        /// <returns> CultureInfo object representing the application's culture return by System.Globalization.CultureInfo.Current</returns>
        CultureInfo GetCurrentAppUICulture();
    }
}
