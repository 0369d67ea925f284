using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IShareApi
    {
        /// <summary>
        /// Create a new publish with a custom id. This causes an error if a publish already
        /// exists with this id.
        /// </summary>
        /// <param name="shareRequest">Contains source project file id and output id information to create a publish for.</param>
        Task<ShareResponse> CreateShareAsync(CreateShareRequest shareRequest);
        
        /// <summary>
        /// Get the publish data.
        /// </summary>
        /// <param name="hash">A unique identifier of the share.</param>
        Task<ShareResponse> GetShareAsync(string hash);
        
        /// <summary>
        /// Update a share to make it private or public, enable contentUpload, etc.
        /// </summary>
        /// <param name="hash">A unique identifier of the share.</param>
        /// <param name="shareRequest">Contains the share visible property to toggle visibility.</param>
        Task UpdateShareAsync(string hash, UpdateShareRequest shareRequest);

        /// <summary>
        /// Remove a publish.
        /// </summary>
        /// <param name="hash">A unique identifier of the share.</param>
        Task DeleteShareAsync(string hash);
    }
}
