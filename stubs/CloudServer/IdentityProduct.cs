// Stand-in for the cloud endpoints of the identity windows: the trial survey answers the product sends
// (kept as received, with the account that sent them), the activation service (it holds no licences, so it
// hands out no product key) and the plain pages the browser lands on after signing in or out.
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public partial class CloudServer
    {
        /// <summary>Trial survey answers sent by the product, in order.</summary>
        public ConcurrentQueue<JObject> TrialSurveyAnswers { get; } = new ConcurrentQueue<JObject>();
    }

    static class IdentityProduct
    {
        public static void Register(CloudServer s)
        {
            s.Route("POST", "/api/v1/survey", ctx =>
            {
                var answer = (JObject)ctx.Json;
                answer["ObsaDexId"] = ctx.User.ObsaDexId;
                s.TrialSurveyAnswers.Enqueue(answer);
                ctx.Reply(204);
            });
            s.Route("GET", "/api/v1/keys/{obsaDexId}", ctx => ctx.Reply(404, new { message = "No product key is registered to this account." }));
            foreach (var page in new[] { "/signin-complete", "/signout" })
                s.Route("GET", page, ctx => ctx.Reply(200, "<html><body>You can close this window now.</body></html>", "text/html"), anonymous: true);
        }
    }
}
