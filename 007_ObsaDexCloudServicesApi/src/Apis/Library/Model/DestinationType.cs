/*
 * Kinds of destination; Unknown is assigned when the service's type string fails to parse.
 */
namespace ObsaDex.CloudServices.Api.Apis.Library.Model
{
    public enum DestinationType
    {
        SharePointTeamSite = 0,
        OneDriveForBusiness = 1,
        Relay = 2,
        Present = 3,
        ObsaDexStorage = 4,
        Unknown = 5
    }
}
