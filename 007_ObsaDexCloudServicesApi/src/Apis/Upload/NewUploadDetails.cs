/*
 * Describes a new upload. The file name is fixed at construction, and the second constructor also
 * fixes a parent id and a supporting file type. The multiplexing hint and shared storage id remain
 * settable afterwards.
 */
using ObsaDex.CloudServices.Api.MultiplexingHint;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class NewUploadDetails
	{
		public string FileName { get; private set; }
		public IMultiplexingHint MultiplexingHint { get; set; }
		public string SharedStorageId { get; set; }
		public string ParentId { get; private set; }
		public string SupportingFileType { get; private set; }

		public NewUploadDetails(string fileName)
		{
			FileName = fileName;
		}
		public NewUploadDetails(string fileName, string parentId, string supportingFileType) : this(fileName)
		{
			ParentId = parentId;
			SupportingFileType = supportingFileType;
		}
	}
}
