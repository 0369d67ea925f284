namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Controls the managed license of the product
    /// </summary>
    public interface ILicensingWrapperController
    {
        /// <summary>
        /// Returns the license.
        /// </summary>
        void ReturnLicense();

        /// <summary>
        /// Gets the managed license type.
        /// </summary>
        /// <returns>The managed license type</returns>
        ManagedLicenseType GetManagedLicenseType();
    }

    /// <summary>
    /// Describes the possible managed licenses
    /// </summary>
    public enum ManagedLicenseType
    {
        /// <summary>
        /// Singe User license
        /// </summary>
        LicenseSingleUser,
        
        /// <summary>
        /// Multi User license
        /// </summary>
        LicenseMultiUser,

        /// <summary>
        /// Eval License
        /// </summary>
        LicenseEval,

        /// <summary>
        /// Academic License
        /// </summary>
        LicenseAcademic
    };
}
