using System;
using System.Globalization;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Models.AssetService
{
	public class CreateAssetRequest
	{
		/// <summary>
		/// Name of the collection the asset belongs to.
		/// </summary>
		public string CollectionName { get; set; }

		/// <summary>
		/// Name of the asset being created.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// True only if the asset's content is text. Defaults to false.
		/// </summary>
		public bool IsTextContent { get; set; }

		/// <summary>
		/// "Start" date of the collection in string format MM/dd/yyyy.
		/// </summary>
		public string Start
		{
			get { return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy}", StartDate); }
			set { StartDate = DateTime.Parse(value, CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// "End" date of the collection in string format MM/dd/yyyy.
		/// </summary>
		public string End
		{
			get { return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy}", EndDate); }
			set { EndDate = DateTime.Parse(value, CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// Use this date property if you'd rather pass it as a DateTime object.
		/// </summary>
		[JsonIgnore]
		public DateTime StartDate { get; set; }

		/// <summary>
		/// Use this end date property if you'd rather pass it as a DateTime object.
		/// </summary>
		[JsonIgnore]
		public DateTime EndDate { get; set; }

		/// <summary>
		/// The actual file contents of the asset.
		/// </summary>
		public string Content { get; set; }
	}
}
