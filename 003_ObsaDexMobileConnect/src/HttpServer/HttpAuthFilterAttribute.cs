using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class HttpAuthFilterAttribute : AuthorizationFilterAttribute
    {
        public const string SignatureHeader = "X-Signature";
        public const string TimestampHeader = "X-Timestamp";

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var headers = actionContext.Request.Headers;
            var signature = headers.TryGetValues(SignatureHeader, out IEnumerable<string> values) ? values.FirstOrDefault() : null;
            var timestamp = headers.TryGetValues(TimestampHeader, out values) ? values.FirstOrDefault() : null;

            if (!Dependency.DependencyContainer.Resolve<ICallSignature>().IsValid(signature, timestamp))
            {
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized);
            }
        }
    }
}
