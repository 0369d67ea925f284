namespace SnagitCommonDotNet.About
{
    using System;

    /// <summary>
    /// Interface providing the functionality required by the Snagit Capture and Editor
    /// </summary>
    public interface IAboutDialogController
    {
        /// <summary>
        /// Occurs when support is requested
        /// </summary>
        /// <param name="parentHandle">Parent window handle</param>
        void OnSupport(IntPtr parentHandle);

        /// <summary>
        /// Occurs when [privacy policy].
        /// </summary>
        void OnPrivacyPolicy();

        /// <summary>
        /// Displays the detailed build info dialog.
        /// </summary>
        /// <param name="parentHandle">The parent handle.</param>
        void OnDetailedBuildInfo(IntPtr parentHandle);

        /// <summary>
        /// Retrieves the version information of the application
        /// </summary>
        /// <returns>A string representation of the application's version</returns>
        string GetVersionString();

        /// <summary>
        /// Returns the text to be shown in the application's copyright section
        /// </summary>
        /// <returns>A string to represent copyright</returns>
        string GetCopyrightString();

        /// <summary>
        /// Returns true if the app is in Dranetro Mode
        /// </summary>
        /// <returns>True if Dranetro Mode is enabled</returns>
        bool IsDranetroMode();

        /// <summary>
        /// Returns true if the app is was built in Beta Mode
        /// </summary>
        /// <returns>True if the app is in Beta Mode</returns>
        bool IsBetaMode();

        /// <summary>
        /// Returns the organization information of the app
        /// </summary>
        /// <returns>A string containing organization info</returns>
        string GetOrganizationString();

        /// <summary>
        /// Returns the License Type of the app
        /// </summary>
        /// <returns>Application license type</returns>
        LicenseType GetLicenseType();

        /// <summary>
        /// Returns true if the product is using passive licensing
        /// </summary>
        /// <returns>True if licensing is passive, otherwise false</returns>
        bool UsePassiveLicensing();
    }
}
