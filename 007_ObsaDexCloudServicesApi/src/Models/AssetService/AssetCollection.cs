namespace ObsaDex.CloudServices.Api.Models.AssetService
{
	public class AssetCollection
	{
		/// <summary>
		/// Name of the collection being created.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Default title of the collection being created.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Default Description of the collection being created.
		/// </summary>
		public string Description { get; set; }
	}
}
