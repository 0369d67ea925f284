/*
 * Finishes one media record that has already been created. Files are uploaded through the storage
 * client, then the media API's complete call is sent with the resulting file ids and the current
 * Description. PresentationClient builds instances after creating or fetching media. Callers
 * either upload from local paths or pass file ids that are already stored.
 */
using System;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Clients.Presentation
{
    public class PresentationUpload
    {
        private readonly BaseMediaDto _mediaDto;
        private readonly IMediaApi _mediaApi;
        private readonly IStorageClient _storageClient;

        /// <summary>
        /// Title is copied from the record but is not sent on completion. Description starts null
        /// and is sent with whatever value it holds at completion time.
        /// </summary>
        public string Title { get; set; }
        public string Description { get; set; }
        public string Hash { get; }
        /// <summary>
        /// Starts as the record's storage file id and is replaced by the media file id of the
        /// latest completion attempt, even when that attempt fails.
        /// </summary>
        public string MediaFileId { get; private set; }
        public string Location { get; }

        public PresentationUpload(BaseMediaDto mediaDto, IMediaApi mediaApi, IStorageClient storageClient, string basePresentUrl)
        {
            Title = mediaDto.Title;
            Hash = mediaDto.Hash;
            MediaFileId = mediaDto.StorageFileId;
            // For hash "ab12", the location is the base URL followed by "/ab12". A base URL ending
            // in a slash therefore produces a double slash.
            Location = basePresentUrl + "/" + Hash;

            _mediaDto = mediaDto;
            _mediaApi = mediaApi;
            _storageClient = storageClient;
        }

        /// <summary>
        /// Uploads only the media file; the poster, sprite and XMP ids are sent as null.
        /// </summary>
        public async Task CompleteAsync(string mediaPath, IFile file)
        {
            await CompleteAsync(mediaPath, null, null, null, file).ConfigureAwait(false);
        }

        /// <param name="mediaPath">The media file path (required)</param>
        /// <param name="posterPath">The poster file path (optional)</param>
        /// <param name="spritePath">The sprite file path (optional)</param>
        /// <param name="xmpPath">The xmp file path (optional)</param>
        /// <param name="file">The file instance</param>
        public async Task CompleteAsync(string mediaPath, string posterPath, string spritePath, string xmpPath, IFile file)
        {
            // The uploads run one after another in this order, each using the same IFile. If any
            // upload throws, the exception propagates unwrapped and the complete call is never
            // made.
            var mediaFileId = await ValidateAndUploadRequiredFileAsync(mediaPath, file).ConfigureAwait(false);
            var posterFileId = await ValidateAndUploadOptionalFileAsync(posterPath, file).ConfigureAwait(false);
            var spriteFileId = await ValidateAndUploadOptionalFileAsync(spritePath, file).ConfigureAwait(false);
            var xmpFileId = await ValidateAndUploadOptionalFileAsync(xmpPath, file).ConfigureAwait(false);

            await CompleteMediaAsync(mediaFileId, posterFileId, spriteFileId, xmpFileId).ConfigureAwait(false);
        }

        public async Task CompleteWithExistingFileIdsAsync(string mediaFileId, string posterFileId = null, string spriteFileId = null, string xmpFileId = null)
        {
            // Only the media id is checked; the optional ids are passed through as given.
            if (string.IsNullOrWhiteSpace(mediaFileId))
                throw new ArgumentException("mediaFileId is required", nameof(mediaFileId));

            await CompleteMediaAsync(mediaFileId, posterFileId, spriteFileId, xmpFileId).ConfigureAwait(false);
        }

        private async Task CompleteMediaAsync(string mediaFileId, string posterFileId, string spriteFileId, string xmpFileId)
        {
            var completeRequest = new CompleteMediaRequest()
            {
                Description = Description,
                MediaFileId = mediaFileId,
                PosterFileId = posterFileId,
                SpritesFileId = spriteFileId,
                XmpFileId = xmpFileId
            };
            MediaFileId = mediaFileId;
            try
            {
                await _mediaApi.CompleteAsync(_mediaDto.Hash, completeRequest).ConfigureAwait(false);
            }
            catch (MediaApiException e)
            {
                // Only MediaApiException is wrapped; other exceptions propagate unchanged. The
                // message embeds the full exception text, including its stack trace, not just its
                // Message.
                throw new CompletePresentationFailedException($"Media API call failed. Inner Exception Message: {e}", e);
            }
        }

        private async Task<string> ValidateAndUploadOptionalFileAsync(string filePath, IFile file)
        {
            // A blank optional path returns null, so that id goes into the complete request as
            // null.
            if (string.IsNullOrWhiteSpace(filePath)) return null;
            var storedFile = await _storageClient.UploadAndCompleteAsync(filePath, file).ConfigureAwait(false);
            return storedFile.FileId;
        }

        private async Task<string> ValidateAndUploadRequiredFileAsync(string filePath, IFile file)
        {
            // A blank media path throws before anything is uploaded, so the optional files are
            // never sent either.
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("File is required", nameof(filePath));

            var storedFile = await _storageClient.UploadAndCompleteAsync(filePath, file).ConfigureAwait(false);
            return storedFile.FileId;
        }

    }
}
