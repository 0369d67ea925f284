using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Library.Model;

namespace ObsaDex.CloudServices.Api.Apis.Library
{
    public interface ILibraryApi
    {
        uint AssetScaleFactor { get; set; }

        Task<bool> RemoveDestinationAsync(string destinationId);

        /// <summary>
        /// Returns an asynchronous List of Destination objects.
        /// </summary>
        Task<List<Destination>> GetUserDestinationsAsync();

        /// <summary>
        /// Returns an asynchronous list of Destination objects filtered to just the specified <see cref="DestinationAction"/> actions.
        /// </summary>
        /// <param name="requiredSupportedActions">The actions a destination must support to be returned from the library.</param>
        Task<List<Destination>> GetUserDestinationsAsync(params DestinationAction[] requiredSupportedActions);

        /// <summary>
        /// Returns an asynchronous list of Destination objects filtered to just the specified <see cref="DestinationType"/> destinations.
        /// </summary>
        /// <param name="destinationTypes">The types of destinations to be returned.</param>
        Task<List<Destination>> GetUserDestinationsAsync(params DestinationType[] destinationTypes);

        /// <summary>
        /// Returns an asynchronous list of Destination objects filtered to just the specified <see cref="DestinationType"/> destinations.
        /// </summary>
        /// <param name="requiredSupportedActions">The actions a destination must support to be returned from the library.</param>
        /// <param name="destinationTypes">The types of destinations to be returned.</param>
        Task<List<Destination>> GetUserDestinationsAsync(IEnumerable<DestinationAction> requiredSupportedActions, IEnumerable<DestinationType> destinationTypes);
    }
}
