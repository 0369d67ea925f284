/*
 * Holds a thumbnail's integer offset and a list of integers named rect.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Models
{
	public class ThumbnailInfo
	{
		public int offset { get; set; }
		public List<int> rect { get; set; }
	}
}
