using System;
using System.Globalization;
using System.Web.Http.Filters;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class RequestLogFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            var request = actionExecutedContext.Request;
            var status = actionExecutedContext.Response != null
                ? ((int)actionExecutedContext.Response.StatusCode).ToString(CultureInfo.InvariantCulture)
                : actionExecutedContext.Exception?.GetType().Name;

            Dependency.DependencyContainer.Resolve<ILoggingAgent>()
                .Log($"{DateTime.UtcNow:o} {request.Method} {request.RequestUri} {status}");
        }
    }
}
