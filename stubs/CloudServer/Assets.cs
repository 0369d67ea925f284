// Stand-in for the asset service (/api/v1/collections): collections of dated text assets.
// Reading is open to everyone; writing needs a token. Lists leave out each asset's Content.
using System;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    static class Assets
    {
        class Collection { public JObject Info; public ConcurrentDictionary<string, JObject> Assets = new ConcurrentDictionary<string, JObject>(); }

        public static void Register(CloudServer s)
        {
            var collections = new ConcurrentDictionary<string, Collection>(StringComparer.OrdinalIgnoreCase);
            const string root = "/api/v1/collections";

            Func<Ctx, Collection> find = ctx =>
            {
                if (collections.TryGetValue(ctx["collection"], out var c)) return c;
                ctx.Reply(404, new { message = "No such collection." });
                return null;
            };

            s.Route("GET", root, ctx => ctx.Reply(200, collections.Values.Select(c => c.Info)), anonymous: true);
            s.Route("POST", root, ctx =>
            {
                var info = (JObject)ctx.Json;
                var name = (string)info["Name"];
                if (string.IsNullOrWhiteSpace(name)) ctx.Reply(400, new { message = "Name is required." });
                else if (!collections.TryAdd(name, new Collection { Info = info })) ctx.Reply(409, new { message = "The collection exists." });
                else ctx.Reply(201, info);
            });
            s.Route("DELETE", root + "/{collection}", ctx => ctx.Reply(collections.TryRemove(ctx["collection"], out _) ? 204 : 404));

            s.Route("GET", root + "/{collection}/assets", ctx =>
            {
                var c = find(ctx);
                if (c == null) return;
                var filter = ctx.Query["filter"];
                ctx.Reply(200, c.Assets.Values
                    .Where(a => string.IsNullOrEmpty(filter) || ((string)a["Name"]).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(a => { var listed = (JObject)a.DeepClone(); listed.Remove("Content"); return listed; }));
            }, anonymous: true);
            s.Route("GET", root + "/{collection}/assets/{key}", ctx =>
            {
                var c = find(ctx);
                if (c == null) return;
                if (c.Assets.TryGetValue(ctx["key"], out var a)) ctx.Reply(200, a);
                else ctx.Reply(404, new { message = "No such asset." });
            }, anonymous: true);
            s.Route("POST", root + "/{collection}/assets", ctx =>
            {
                var c = find(ctx);
                if (c == null) return;
                var body = ctx.Json;
                var asset = new JObject
                {
                    ["AssetKey"] = Guid.NewGuid().ToString("N"),
                    ["CollectionName"] = ctx["collection"],
                    ["Name"] = body["Name"],
                    ["IsTextContent"] = body["IsTextContent"],
                    ["Start"] = DateTime.Parse((string)body["Start"], System.Globalization.CultureInfo.InvariantCulture),
                    ["End"] = DateTime.Parse((string)body["End"], System.Globalization.CultureInfo.InvariantCulture),
                    ["Content"] = body["Content"],
                };
                c.Assets[(string)asset["AssetKey"]] = asset;
                ctx.Reply(201, asset);
            });
            s.Route("DELETE", root + "/{collection}/assets/{key}", ctx =>
            {
                var c = find(ctx);
                if (c != null) ctx.Reply(c.Assets.TryRemove(ctx["key"], out _) ? 204 : 404);
            });
        }
    }
}
