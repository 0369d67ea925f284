/*
 * Lists the publish states that IFetchedProject reports for a project.
 */
namespace ObsaDex.CloudServices.Api.Clients.WebAssembly
{
    public enum PublishState
    {
	    Unpublished,
	    Published,
	    Modified
    }
}
