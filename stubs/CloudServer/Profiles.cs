// Stand-in for the account site's profile service (/api/v1/profiles) and the survey answers service (api/v1/survey).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    static class Profiles
    {
        public static void Register(CloudServer s)
        {
            var profiles = new ConcurrentDictionary<(string id, string profile), JObject>();

            // The default profile of an account holds what the sign-in service knows of it.
            Func<string, string, JObject> find = (id, name) =>
            {
                if (profiles.TryGetValue((id, name), out var p)) return p;
                var account = s.FindUser(id);
                if (account == null || name != "default") return null;
                return new JObject { ["_email"] = account.Email, ["_isActivated"] = account.IsActivated ? "true" : "false", ["displayName"] = account.DisplayName };
            };
            // Resolves "me" and checks the caller may see the user's profiles (themselves, or a trusted client).
            Func<Ctx, string, string> allowed = (ctx, id) =>
            {
                if (string.Equals(id, "me", StringComparison.OrdinalIgnoreCase)) id = ctx.User?.ObsaDexId;
                if (id == null || (ctx.User != null && ctx.User.ObsaDexId != id))
                {
                    ctx.Reply(403, new { message = "Not your profile." });
                    return null;
                }
                return id;
            };
            Func<string, IEnumerable<string>, IEnumerable<string>, JObject> query = (id, names, keys) =>
            {
                var result = new JObject { ["obsaDexId"] = id };
                var all = profiles.Keys.Where(k => k.id == id).Select(k => k.profile).Concat(new[] { "default" }).Distinct();
                foreach (var name in all.Where(n => names == null || names.Contains(n)))
                {
                    var p = find(id, name);
                    if (p == null) continue;
                    foreach (var item in p.Properties().Where(i => i.Name != "obsaDexId" && (keys == null || keys.Contains(i.Name))))
                    {
                        if (result[item.Name] == null) result[item.Name] = new JArray();
                        ((JArray)result[item.Name]).Add(new JObject { ["profile"] = name, ["value"] = item.Value });
                    }
                }
                return result;
            };
            Func<string, string[]> list = value => value?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            s.Route("POST", "/api/v1/profiles/{id}/{profile}", ctx =>
            {
                var id = allowed(ctx, ctx["id"]);
                if (id == null) return;
                if (profiles.ContainsKey((id, ctx["profile"])) || (ctx["profile"] == "default" && s.FindUser(id) != null))
                    ctx.Reply(409, new { message = "The profile exists." });
                else if (!profiles.TryAdd((id, ctx["profile"]), (JObject)ctx.Json))
                    ctx.Reply(409, new { message = "The profile exists." });
                else
                    ctx.Reply(201);
            });
            s.Route("GET", "/api/v1/profiles/{id}/{profile}", ctx =>
            {
                var id = allowed(ctx, ctx["id"]);
                if (id == null) return;
                var p = find(id, ctx["profile"]);
                if (p == null) ctx.Reply(404, new { message = "No such profile." });
                else ctx.Reply(200, new JObject(p.Properties()) { ["obsaDexId"] = id });
            });
            s.Route("PATCH", "/api/v1/profiles/{id}/{profile}", ctx =>
            {
                var id = allowed(ctx, ctx["id"]);
                if (id == null) return;
                var p = find(id, ctx["profile"]) ?? new JObject();
                p.Merge(ctx.Json, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                profiles[(id, ctx["profile"])] = p;
                ctx.Reply(200);
            });
            s.Route("DELETE", "/api/v1/profiles/{id}/{profile}", ctx =>
            {
                var id = allowed(ctx, ctx["id"]);
                if (id == null) return;
                ctx.Reply(profiles.TryRemove((id, ctx["profile"]), out _) ? 204 : 404);
            });
            s.Route("GET", "/api/v1/profiles/{id}", ctx =>
            {
                var id = allowed(ctx, ctx["id"]);
                if (id == null) return;
                if (s.FindUser(id) == null && !profiles.Keys.Any(k => k.id == id)) ctx.Reply(404, new { message = "No such user." });
                else ctx.Reply(200, new JArray(query(id, list(ctx.Query["profiles"]), list(ctx.Query["keys"]))));
            });
            s.Route("POST", "/api/v1/profiles", ctx =>
            {
                var body = ctx.Json;
                var ids = list((string)body["obsaDexIds"]) ?? list((string)body["emailAddresses"]).Select(e => s.FindUserByEmail(e)?.ObsaDexId).Where(i => i != null).ToArray();
                if (ctx.User != null && ids.Any(i => i != ctx.User.ObsaDexId))
                {
                    ctx.Reply(403, new { message = "Only a trusted client may look up other users." });
                    return;
                }
                ctx.Reply(200, new JArray(ids.Select(i => query(i, list((string)body["profiles"]), list((string)body["keys"])))));
            });

            // Survey answers: posted by the survey page, read back per user and product.
            var answers = new ConcurrentDictionary<(string survey, string id), List<JObject>>();
            s.Route("POST", "/api/v1/survey/{survey}/{id}", ctx =>
            {
                var answer = (JObject)ctx.Json;
                answer["ObsaDexId"] = ctx["id"];
                answer["Product"] = ctx.Query["product"];
                var stored = answers.GetOrAdd((ctx["survey"], ctx["id"]), _ => new List<JObject>());
                lock (stored) stored.Add(answer);
                ctx.Reply(201);
            });
            s.Route("GET", "/api/v1/survey/{survey}/{id}", ctx =>
            {
                if (!answers.TryGetValue((ctx["survey"], ctx["id"]), out var stored))
                {
                    ctx.Reply(404, new { message = "No answers." });
                    return;
                }
                lock (stored)
                    ctx.Reply(200, new { SurveyId = ctx["survey"], SurveyResponses = stored.Where(a => (string)a["Product"] == ctx.Query["product"]).ToList() });
            });
        }
    }
}
