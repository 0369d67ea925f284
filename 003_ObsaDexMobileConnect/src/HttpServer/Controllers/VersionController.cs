/*
 * Reports the current and minimum version integers from the registered IVersionProvider as a
 * VersionResponseModel with status 200.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    /// <summary>
    /// Unlike the other controllers here, it has no HttpAuthFilter or RequestLogFilter attribute.
    /// </summary>
    public class VersionController : ApiController
    {
        public HttpResponseMessage Get()
        {
            var versionProvider = Dependency.DependencyContainer.Resolve<IVersionProvider>();

            var response = new VersionResponseModel
            {
                Current = versionProvider.GetCurrent(),
                Minimum = versionProvider.GetMinimum()
            };

            return Request.CreateResponse(HttpStatusCode.OK, response);
        }
    }
}
