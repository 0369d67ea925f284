using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models.AssetService;

namespace ObsaDex.CloudServices.Api.Clients.AssetService
{
	public interface IAssetClient
	{
		Task<Asset> GetAssetAsync(string collectionName, string assetKey);
		Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName);
	}
}
