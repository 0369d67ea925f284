/*
 * Builds an asset service client whose base address depends on the current server environment. It
 * passes the base client a new HttpClient and a false flag.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using SnagitCommonDotNet.CyroTro;

namespace SnagitCommonDotNet.DynamicResources
{
	public class AssetClientWrapper : AssetClient
	{
		public AssetClientWrapper(IServerEnvironmentManager environmentManager): base(GetAssetConfig(environmentManager.GetServerEnvironment()), new HttpClient(), false)
		{
		}

		private static AssetConfig GetAssetConfig(CyroTro.ServerEnvironment serverEnvironment)
		{
            string url = _liveAssetServiceUrl;
			// Dev and Stage each replace the live default. Any other environment value falls
			// through both checks and keeps the live address.
			url = serverEnvironment == ServerEnvironment.Dev ? _devAssetServiceUrl : url;
			url = serverEnvironment == ServerEnvironment.Stage ? _stageAssetServiceUrl : url;
			return new AssetConfig(url);
		}

		private const string _devAssetServiceUrl = "http://assets.dev.example/";
		private const string _stageAssetServiceUrl = "http://assets.stage.example/";
		private const string _liveAssetServiceUrl = "http://assets.live.example/";
	}
}
