/*
 * Exposes each output id held in the static OutputIds class through the IOutputIdProvider
 * interface, so code that takes that interface gets the same values as code reading OutputIds
 * directly.
 */
using SnagitCommonDotNet.Outputs.Resolver;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// Every property is a pass-through with no state of its own, so a changed id in OutputIds
	/// shows up here without any edit to this class.
	/// </summary>
	internal class OutputIdProvider : IOutputIdProvider
	{
		public string EmailId => OutputIds.EmailId;
		public string FtpId => OutputIds.FtpId;
		public string ProgramId => OutputIds.ProgramId;
		public string ClipboardId => OutputIds.ClipboardId;
		public string FileId => OutputIds.FileId;
		public string PrintId => OutputIds.PrintId;
		public string WordId => OutputIds.WordId;
		public string PowerpointId => OutputIds.PowerpointId;
		public string ExcelId => OutputIds.ExcelId;
		public string Onenote2013Id => OutputIds.Onenote2013Id;
		public string ScreencastId => OutputIds.ScreencastId;
		public string CamtasiaId => OutputIds.CamtasiaId;
		public string YoutubeId => OutputIds.YoutubeId;
		public string GoogleDriveId => OutputIds.GoogleDriveId;
		public string EvernoteId => OutputIds.EvernoteId;
		public string FacebookId => OutputIds.FacebookId;
		public string TwitterId => OutputIds.TwitterId;
		public string DropboxId => OutputIds.DropboxId;
		public string SlackId => OutputIds.SlackId;
		public string BoxId => OutputIds.BoxId;
		public string SharePointId => OutputIds.SharePointId;
		public string KnowmiaId => OutputIds.KnowmiaId;
	}
}
