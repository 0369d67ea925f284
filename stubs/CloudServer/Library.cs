// Stand-in for the library service's share destinations (/api/v1/destinations). A destination is
// added with POST (the part the service's own site does) and listed, filtered and removed by the client.
using System;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    static class Library
    {
        public static void Register(CloudServer s)
        {
            var destinations = new ConcurrentDictionary<string, (string owner, JObject destination)>();

            s.Route("POST", "/api/v1/destinations", ctx =>
            {
                var d = (JObject)ctx.Json;
                var id = (string)d["DestinationId"] ?? Guid.NewGuid().ToString("N");
                d["DestinationId"] = id;
                destinations[id] = (ctx.Caller, d);
                ctx.Reply(201, d);
            });
            s.Route("GET", "/api/v1/destinations", ctx =>
            {
                var actions = (ctx.Query["actions"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var types = (ctx.Query["destinationTypes"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var scale = ctx.Query["assetScaleFactor"] ?? "1";
                ctx.Reply(200, destinations.Values.Where(v => v.owner == ctx.Caller).Select(v => (JObject)v.destination.DeepClone())
                    .Where(d => actions.All(a => (d["ValidActions"] ?? new JArray()).Any(x => string.Equals((string)x, a, StringComparison.OrdinalIgnoreCase))))
                    .Where(d => types.Length == 0 || types.Contains((string)d["DestinationType"], StringComparer.OrdinalIgnoreCase))
                    .Select(d => { d["LogoScaleFactor"] = int.Parse(scale); d["BannerLogoScaleFactor"] = int.Parse(scale); return d; })
                    .ToList());
            });
            s.Route("DELETE", "/api/v1/destinations/{id}", ctx =>
            {
                if (!destinations.TryGetValue(ctx["id"], out var v) || v.owner != ctx.Caller)
                    ctx.Reply(404, new { message = "No such destination." });
                else
                {
                    destinations.TryRemove(ctx["id"], out _);
                    ctx.Reply(204);
                }
            });
        }
    }
}
