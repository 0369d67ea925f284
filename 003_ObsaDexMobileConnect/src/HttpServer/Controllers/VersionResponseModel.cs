/*
 * Body of the version response, holding the two integers from IVersionProvider.
 */
namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    public class VersionResponseModel
    {
        public int Current { get; set; }
        public int Minimum { get; set; }
    }
}
