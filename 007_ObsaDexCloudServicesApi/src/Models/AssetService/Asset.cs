using System;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Models.AssetService
{
	[DataContract]
	public class Asset
	{
		[DataMember(Name = "AssetKey")]
		public string AssetKey { get; set; }

		private string _collectionName;
		/// <summary>
		/// Name of the collection the asset belongs to.
		/// </summary>
		[DataMember(Name = "CollectionName")]
		public string CollectionName
		{
			get { return _collectionName; }
			set { _collectionName = value; }
		}

		private string _content;
		/// <summary>
		/// The asset's content. Explicitly excluded when getting a collection of assets.
		/// </summary>
		[DataMember(Name = "Content")]
		public string Content
		{
			get { return _content; }
			set { _content = value; }
		}

		private bool _isTextContent;
		/// <summary>
		/// True only if the asset's content is text. Defaults to false.
		/// </summary>
		[DataMember(Name = "IsTextContent")]
		public bool IsTextContent
		{
			get { return _isTextContent; }
			set { _isTextContent = value; }
		}

		private string _name;
		/// <summary>
		/// Name of the asset being created.
		/// </summary>
		[DataMember(Name = "Name")]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// "Start" date of the collection in string format MM/dd/yyyy.
		/// </summary>
		[DataMember(Name = "Start")]
		public DateTime StartDate { get; set; }

		/// <summary>
		/// "End" date of the collection in string format MM/dd/yyyy.
		/// </summary>
		[DataMember(Name = "End")]
		public DateTime EndDate { get; set; }
	}
}
