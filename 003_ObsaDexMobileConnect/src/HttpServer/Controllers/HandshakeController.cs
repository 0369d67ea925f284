/*
 * Handles an authenticated POST sent after a client scans the code: it notifies the registered
 * server event listener, which HttpConnectServer uses to raise CodeScanned, and answers 204 with
 * no body.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    [HttpAuthFilter]
    [RequestLogFilter]
    public class HandshakeController : ApiController
    {
        public HttpResponseMessage Post()
        {
            var serverEventListener = Dependency.DependencyContainer.Resolve<IServerEventListener>();
            serverEventListener.UserScannedCode();

            return Request.CreateResponse(HttpStatusCode.NoContent);
        }
    }
}
