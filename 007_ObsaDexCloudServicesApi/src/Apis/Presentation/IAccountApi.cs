using System;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public interface IAccountApi
    {
        /// <summary>
        /// Gets a registration token valid for the service's default amount of time and max uses.
        /// </summary>
        /// <returns>A registration token valid for the service's default amount of time and max uses.</returns>
        Task<RegistrationToken> GetRegistrationTokenAsync();

        /// <summary>
        /// Gets a registration token with expiration of the given amount of time and the service's default max uses.
        /// </summary>
        /// <param name="validFor">The time that the generated token should be valid for.</param>
        /// <returns>A registration token valid for the given amount of time, and the service's default max uses.</returns>
        Task<RegistrationToken> GetRegistrationTokenAsync(TimeSpan validFor);

        /// <summary>
        /// Gets a registration token with expiration for the service's default amount of time, but possibly longer than the desired duration. The token has the desired max uses.
        /// </summary>
        /// <param name="maxUses">The number of times the token should be allowed to be used.</param>
        /// <returns>A registration token valid for the service's default amount of time, with the desired max uses. </returns>
        Task<RegistrationToken> GetRegistrationTokenAsync(uint maxUses);

        /// <summary>
        /// Gets a token with the desired amount of time and max uses.
        /// </summary>
        /// <param name="validFor">The time that the token should be valid for.</param>
        /// <param name="maxUses">The number of times the token should be allowed to be used.</param>
        /// <returns>A token with the desired amount of time and max uses.</returns>
        Task<RegistrationToken> GetRegistrationTokenAsync(TimeSpan validFor, uint maxUses);
    }
}
