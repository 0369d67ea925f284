namespace SnagitCommonDotNet.DynamicResources
{
    /// <summary>
    /// Provides access to dynamically downloaded resources.
    /// </summary>
    public interface IDynamicResourcesWrapper
    {
        /// <summary>
        /// Downloads the resources.
        /// </summary>
        void DownloadResources();
        
        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <param name="resourceId">The resource identifier.</param>
        /// <param name="defaultValue">The default value to return, if the resource is not found.</param>
        /// <returns>The value of the resource indicated by the key</returns>
        string GetResource(string resourceId, string defaultValue);
    }
}
