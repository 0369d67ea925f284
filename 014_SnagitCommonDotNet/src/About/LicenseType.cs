namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// Describes the possible types of the application's license
    /// </summary>
    public enum LicenseType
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
