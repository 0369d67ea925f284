/*
 * Answers an authenticated GET with this server's description, built from the IServerInfoProvider
 * in the container and serialized as ServerInfoResponseModel.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    [HttpAuthFilter]
    [RequestLogFilter]
    public class InfoController : ApiController
    {
        public HttpResponseMessage Get()
        {
            var infoProvider = Dependency.DependencyContainer.Resolve<IServerInfoProvider>();

            // Values are read on each request, so FriendlyName and MaxImageDimension changed
            // through HttpConnectServer appear on the next call, and the host name costs a DNS
            // lookup every time.
            var response = new ServerInfoResponseModel
            {
                HostName = infoProvider.GetHostName(),
                ServiceId = infoProvider.GetServiceId(),
                FriendlyName = infoProvider.FriendlyName,
                SupportedApplications = infoProvider.GetSupportedApplications(),
                MaximumImageDimension = infoProvider.MaxImageDimension,
                Platform = infoProvider.GetPlatform()
            };

            return Request.CreateResponse(HttpStatusCode.OK, response);
        }
    }
}
