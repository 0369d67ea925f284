/*
 * Looks up translated strings in a resource collection that is read once from the repository at
 * construction, so an existing instance does not see later writes. A lookup finds the first
 * resource with the given id. It returns that resource's translation for the current culture's
 * name, else the one for the resource's default culture, else the caller's default value.
 */
using System.Globalization;
using System.Linq;

namespace DynamicResources
{
    public class DynamicResourceResolver : IDynamicResourceResolver
    {
        private ResourceCollection _resources;
        private CultureInfo _currentCulture;

        public DynamicResourceResolver(IResourceRepository resourceRepository, CultureInfo currentCulture)
        {
            _resources = resourceRepository.ReadResources();
            _currentCulture = currentCulture;
        }

        public string GetResource(string resourceId, string defaultValue)
        {
            if (_resources != null && _resources.Resources != null)
            {
                var matchedResource = _resources.Resources.FirstOrDefault(x => x.ResourceId == resourceId);
                if (matchedResource != null && matchedResource.Translations != null)
                {
                    // try current culture first
                    var matchedTranslation = matchedResource.Translations.FirstOrDefault(x => x.Key == _currentCulture.Name);
                    // FirstOrDefault yields an empty key-value pair when no key matches, and
                    // dictionary keys cannot be null, so any real match differs from it.
                    if (!matchedTranslation.Equals(default(System.Collections.Generic.KeyValuePair<string,string>)))
                        return matchedTranslation.Value;

                    // fall back on default culture if available
                    matchedTranslation = matchedResource.Translations.FirstOrDefault(x => matchedResource.DefaultCulture != null && x.Key == matchedResource.DefaultCulture.Name);
                    if (!matchedTranslation.Equals(default(System.Collections.Generic.KeyValuePair<string, string>)))
                        return matchedTranslation.Value;
                }
            }
            return defaultValue;
        }
    }
}
