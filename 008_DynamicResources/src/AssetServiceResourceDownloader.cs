/*
 * Fetches a resource collection from the asset service and stores it through the repository when
 * it is newer than the stored one. From the collection named after the product, it keeps assets
 * whose names parse as a version with the product's major number. It picks the highest of those
 * not above the product version, downloads and deserializes its content, and compares timestamps.
 * Any exception is swallowed, which leaves the stored resources untouched.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Clients.AssetService;

namespace DynamicResources
{
    public class AssetServiceResourceDownloader : IResourceDownloader
    {
        private readonly string _productId;
        private readonly Version _productVersion;
        private readonly IResourceRepository _resourceRepository;
        private readonly IAssetClient _assetClient;

        public AssetServiceResourceDownloader(string productId,
                                              Version productVersion,
                                              IResourceRepository resourceRepository,
                                              IAssetClient assetClient)
        {
            _productId = productId;
            _productVersion = productVersion;
            _resourceRepository = resourceRepository;
            _assetClient = assetClient;

            _productVersion = _productVersion.Normalize();
        }

        public async Task DownloadResources()
        {
            // Without a repository there is nothing to compare against or store into, so nothing
            // is fetched.
            if (_resourceRepository == null)
                return;

            try
            {
                var collectionName = "resources_" + _productId;
                var assets = (await _assetClient.GetAssetsInCollectionAsync(collectionName)).Where(asset => {
                    Version assetVersion;
                    return Version.TryParse(asset.Name, out assetVersion)
                           && assetVersion.Major == _productVersion.Major;
                }).ToList();
                
                Version closestVersion = null;
                ObsaDex.CloudServices.Api.Models.AssetService.Asset closestAsset = null;

                foreach (var asset in assets)
                {
                    Version assetVersion;
                    if (Version.TryParse(asset.Name, out assetVersion))
                    {
                        assetVersion = assetVersion.Normalize();

                        // Example: for product 2.3 with assets 2.1, 2.3.0, 2.4 and 3.0, the major
                        // filter has already dropped 3.0 and 2.4 is above the product, so 2.3.0
                        // beats 2.1 and is chosen.
                        if (assetVersion <= _productVersion)
                        {
                            if (closestVersion == null || assetVersion > closestVersion)
                            {
                                closestVersion = assetVersion;
                                closestAsset = asset;   
                            }
                        }
                    }
                }

                if (closestAsset != null)
                {
                    var newResources = JsonConvert.DeserializeObject<ResourceCollection>((await _assetClient.GetAssetAsync(collectionName, closestAsset.AssetKey)).Content);
                    var existingResources = _resourceRepository.ReadResources();

                    // The comparison is strict, so a download with an equal timestamp keeps the
                    // stored copy.
                    if (existingResources == null || newResources.Timestamp > existingResources.Timestamp)
                        _resourceRepository.WriteResources(newResources);
                }
            }
            catch
            {
            }
        }
    }
}
