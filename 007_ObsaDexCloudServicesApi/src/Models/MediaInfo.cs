/*
 * Plain data holder for a media item's title, description, tags, recording date as a string,
 * thumbnail list and several string IDs; nullable latitude and longitude stay null when absent
 * rather than zero.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Models
{
	public class MediaInfo
	{
		public List<ThumbnailInfo> Thumbnails { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public float? Latitude { get; set; }
		public float? Longitude { get; set; }
		public bool IsReview { get; set; }
		public string DateRecorded { get; set; }
		public string [] Tags { get; set; }
		public string VideoId { get; set; }
		public string XmpId { get; set; }
		public string PosterId { get; set; }
		public string SpriteId { get; set; }
	}
}
