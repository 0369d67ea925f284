/*
 * Contract for a client that signs in and then manages presentation folders and media records. A
 * ConfigureUser or ConfigureAccessTokenProvider call must come first; in PresentationClient, the
 * profile, folder, create and get calls otherwise throw "not signed in".
 */
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Clients.Presentation
{
    public interface IPresentationClient
    {
        void ConfigureUser(string email, string password);
        void ConfigureUser(string obsaDexId);
        void ConfigureAccessTokenProvider(IOauth2AccessTokenProvider accessTokenProvider);
        Task<PresentProfile> ValidateUserAndGetProfileAsync();
        Task<FolderDto> GetRootFolderAsync();    
        Task<FolderDto> CreateFolderAsync(string name, string parentFolderHash = null);
        /// <summary>
        /// Returns a PresentationUpload whose CompleteAsync methods finish the record by uploading
        /// files or attaching existing file ids.
        /// </summary>
        Task<PresentationUpload> CreatePresentationAsync(string title, MediaPrivacy privacy, string parentFolderHash, TranscriptionOption transcriptionOption);
        Task<PresentationUpload> GetPresentationAsync(string hash);
        Task DeletePresentationAsync(string hash);
    }
}
