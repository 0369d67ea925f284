namespace SnagitCommonDotNet.IdentityIntegration
{
    /// <summary>
    /// Manager that handles registration management
    /// </summary>
    public interface IRegistrationManager
    {
        /// <summary>
        /// Gets the deactivation certificate request.
        /// </summary>
        string GetDeactivationCertificateRequest();

        /// <summary>
        /// Cleans up the Snagit instance and calls shutdown.
        /// </summary>
        void ShutdownSnagit();
    }
}
