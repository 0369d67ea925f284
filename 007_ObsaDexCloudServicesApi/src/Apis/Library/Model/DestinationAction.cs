/*
 * Actions a destination may support; NotSet marks names that do not parse.
 */
namespace ObsaDex.CloudServices.Api.Apis.Library.Model
{
    public enum DestinationAction
    {
        NotSet = 0,
        Share = 1,
        List = 2,
        Publish = 3,
        IsRelay = 5,
        Captures = 6,
    }
}
