/*
 * Resolves localized resource strings through a resolver bound to the app's UI culture, and starts
 * resource downloads in the background.
 */
using SnagitCommonDotNet.Localization;
using Task = System.Threading.Tasks.Task;

namespace SnagitCommonDotNet.DynamicResources
{
	public class DynamicResourcesWrapper : IDynamicResourcesWrapper
	{
		public DynamicResourcesWrapper(
			ICultureRetriever cultureRetriever,
			global::DynamicResources.IResourceRepository resourceRepository,
			global::DynamicResources.IResourceDownloader resourceDownloader)
		{
			_resourceDownloader = resourceDownloader;
			// The culture is read once, at construction, so this resolver keeps using it even if
			// the app culture changes later.
			_resourceResolver = new global::DynamicResources.DynamicResourceResolver(resourceRepository, cultureRetriever.GetCurrentAppUICulture());
		}

		public string GetResource(string resourceId, string defaultValue)
		{
			return _resourceResolver.GetResource(resourceId, defaultValue);
		}

		public void DownloadResources()
		{
			// The returned task is discarded, so the caller neither waits for the download nor
			// observes its exceptions.
			Task.Run(() =>
			{
				_resourceDownloader.DownloadResources();
			});
		}

		private readonly global::DynamicResources.IResourceDownloader _resourceDownloader;
		private readonly global::DynamicResources.IDynamicResourceResolver _resourceResolver;
	}
}
