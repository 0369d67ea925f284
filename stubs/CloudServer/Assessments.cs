// Stand-in for the assessment (quiz) service under /api/v2/assessment: assessments, viewers' responses and reports.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    static class Assessments
    {
        class Assessment { public JObject Model; public string Owner; public List<JObject> Responses = new List<JObject>(); }

        public static void Register(CloudServer s)
        {
            var assessments = new ConcurrentDictionary<string, Assessment>();
            const string root = "/api/v2/assessment";

            Func<Ctx, Assessment> own = ctx =>
            {
                if (!assessments.TryGetValue(ctx["id"], out var a)) ctx.Reply(404, new { message = "No such assessment." });
                else if (a.Owner != ctx.Caller) ctx.Reply(403, new { message = "Not your assessment." });
                else return a;
                return null;
            };
            Func<Ctx, JObject, Assessment> create = (ctx, model) =>
            {
                var id = Guid.NewGuid().ToString("N");
                model["Id"] = id;
                model["ObsaDexId"] = ctx.Caller;
                model["CreateDate"] = DateTime.UtcNow;
                model["EditUrl"] = $"{s.BaseUrl}/quiz/{id}/edit";
                model["ResultsUrl"] = $"{s.BaseUrl}/quiz/{id}/results";
                model["MultiplexingHint"] = ctx.Headers["tscmultiplexinghint"];
                var a = new Assessment { Model = model, Owner = ctx.Caller };
                assessments[id] = a;
                return a;
            };
            Func<Assessment, object> created = a => new { EditUrl = a.Model["EditUrl"], ResultsUrl = a.Model["ResultsUrl"], Id = a.Model["Id"] };

            s.Route("POST", root, ctx => ctx.Reply(201, created(create(ctx, (JObject)ctx.Json))));
            s.Route("POST", root + "/{id}/copy", ctx =>
            {
                var source = own(ctx);
                if (source == null) return;
                var model = (JObject)source.Model.DeepClone();
                foreach (var p in ((JObject)ctx.Json).Properties().Where(p => p.Value.Type != JTokenType.Null))
                    model[p.Name] = p.Value;
                ctx.Reply(201, created(create(ctx, model)));
            });
            s.Route("GET", root + "/{id}", ctx =>
            {
                var a = own(ctx);
                if (a != null) ctx.Reply(200, a.Model);
            });
            s.Route("PUT", root + "/{id}", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                var newOwner = ctx.Json.Value<string>();
                if (s.FindUser(newOwner) == null)
                {
                    ctx.Reply(400, new { message = "Unknown owner." });
                    return;
                }
                a.Owner = newOwner;
                a.Model["ObsaDexId"] = newOwner;
                ctx.Reply(204);
            });
            s.Route("PATCH", root + "/{id}/requireUserId", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                a.Model["RequireUserId"] = ctx.Json["Value"];
                ctx.Reply(204);
            });
            s.Route("DELETE", root + "/{id}", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                assessments.TryRemove(ctx["id"], out _);
                ctx.Reply(204);
            });

            // A viewer's answers to a quiz: {Identifier, ObsaDexId, Email, DisplayName, FirstName, LastName, Grade, StartTime, QuizFinishTime}.
            s.Route("POST", root + "/{id}/responses", ctx =>
            {
                if (!assessments.TryGetValue(ctx["id"], out var a))
                {
                    ctx.Reply(404, new { message = "No such assessment." });
                    return;
                }
                lock (a.Responses) a.Responses.Add((JObject)ctx.Json);
                ctx.Reply(201);
            }, anonymous: true);
            s.Route("GET", root + "/{id}/responses", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                lock (a.Responses)
                    ctx.Reply(200, a.Responses.GroupBy(r => (string)r["Identifier"])
                        .Select(g => new { Identifier = g.Key, Instances = g.ToList() }).ToList());
            });
            s.Route("DELETE", root + "/{id}/responses", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                lock (a.Responses) a.Responses.Clear();
                ctx.Reply(204);
            });
            s.Route("GET", root + "/{id}/reports/analytics", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                ctx.Reply(200, Analytics(a, ctx.Query["includeObsaDexUsersOnly"] == "True"));
            });
            s.Route("GET", root + "/{id}/reports/detailscsv", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                var csv = new StringBuilder("Identifier,Email,DisplayName,Grade\n");
                lock (a.Responses)
                    foreach (var r in a.Responses)
                        csv.Append($"{r["Identifier"]},{r["Email"]},{r["DisplayName"]},{r["Grade"]}\n");
                ctx.Reply(200, csv.ToString(), "text/csv");
            });
            s.Route("GET", root + "/{id}/reports/analyticscsv", ctx =>
            {
                var a = own(ctx);
                if (a == null) return;
                var csv = new StringBuilder("ObsaDexId,FirstName\n");
                foreach (var v in Analytics(a, false).UsersWithAnyView)
                    csv.Append($"{v.ObsaDexId},{v.FirstName}\n");
                ctx.Reply(200, csv.ToString(), "text/csv");
            });
        }

        class Viewer { public string ObsaDexId, FirstName; }
        class Report { public List<Viewer> UsersWithCompleteView, UsersWithAnyView; public TimeSpan MediaDuration; }

        // Everyone who sent answers has viewed the whole media.
        static Report Analytics(Assessment a, bool obsaDexUsersOnly)
        {
            List<Viewer> viewers;
            lock (a.Responses)
                viewers = a.Responses.Where(r => !obsaDexUsersOnly || !string.IsNullOrEmpty((string)r["ObsaDexId"]))
                    .Select(r => new Viewer { ObsaDexId = (string)r["ObsaDexId"], FirstName = (string)r["FirstName"] }).ToList();
            var duration = a.Model["Duration"]?.Type == JTokenType.String ? TimeSpan.Parse((string)a.Model["Duration"]) : TimeSpan.Zero;
            return new Report { UsersWithCompleteView = viewers, UsersWithAnyView = viewers, MediaDuration = duration };
        }
    }
}
