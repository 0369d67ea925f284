// Stand-in for the support tool's servers: the support-agents function, the sender-token proxy and the
// file-sending API (start-request, set-files-meta-data, upload-file, end-request, send-file-notifications).
// Uploaded files are stored on disk under SupportUploadFolder/<fileSetId>/.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;

namespace CloudServer
{
    public partial class CloudServer
    {
        /// <summary>Support agents, name to email, that /api/supportagents lists.</summary>
        public ConcurrentDictionary<string, string> SupportAgents { get; } = new ConcurrentDictionary<string, string>();

        public string SupportUploadFolder { get; set; } = Path.Combine(Path.GetTempPath(), "CloudServer-support");
    }

    static class Support
    {
        public class FileSet
        {
            public string Id, ApiKey, AuthToken, EmailTo, Subject;
            public bool Ended;
        }

        public static void Register(CloudServer s)
        {
            var tokens = new ConcurrentDictionary<string, bool>();
            var sets = new ConcurrentDictionary<string, FileSet>();

            s.Route("POST", "api/supportagents", ctx => ctx.Reply(200, s.SupportAgents.ToDictionary(a => a.Key, a => a.Value)), true);
            s.Route("GET", "api/SupportSenderProxy", ctx =>
            {
                var token = Guid.NewGuid().ToString("N");
                tokens[token] = true;
                ctx.Reply(200, "\"" + token + "\"", "application/json; charset=utf-8");
            }, true);

            Func<Ctx, string, FileSet> find = (ctx, id) =>
            {
                if (sets.TryGetValue(id ?? "", out var set))
                    return set;
                Fail(ctx, 404, "Unknown fileSetId");
                return null;
            };

            s.Route("POST", "service.jsp", ctx =>
            {
                switch (ctx.Query["method"])
                {
                    case "start-request":
                    {
                        var form = ctx.Form;
                        if (!tokens.ContainsKey(form["authToken"] ?? ""))
                        {
                            Fail(ctx, 401, "Invalid authToken");
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(form["emailTo"]))
                        {
                            Fail(ctx, 400, "emailTo is required");
                            return;
                        }
                        var set = new FileSet { Id = Guid.NewGuid().ToString("N"), ApiKey = Guid.NewGuid().ToString("N"), AuthToken = form["authToken"], EmailTo = form["emailTo"], Subject = form["subject"] };
                        sets[set.Id] = set;
                        ctx.Reply(200, new
                        {
                            Code = 0,
                            Description = "OK",
                            Params = new[]
                            {
                                new { Name = "fileSetId", Value = set.Id },
                                new { Name = "server", Value = "127.0.0.1:" + s.Port },
                                new { Name = "apiKey", Value = set.ApiKey },
                            }
                        });
                        return;
                    }
                    case "set-files-meta-data":
                        if (find(ctx, ctx.Form["fileSetId"]) != null)
                            Ok(ctx);
                        return;
                    case "upload-file":
                    {
                        var parts = ctx.Parts().ToDictionary(p => p.name, p => p.data);
                        Func<string, string> field = name => parts.TryGetValue(name, out var d) ? Encoding.UTF8.GetString(d) : null;
                        var set = find(ctx, field("fileSetId"));
                        if (set == null)
                            return;
                        if (!parts.TryGetValue("file1", out var data) || field("fileLength") != data.Length.ToString() || field("partitionCount") != "1")
                        {
                            Fail(ctx, 400, "Bad upload");
                            return;
                        }
                        var folder = Directory.CreateDirectory(Path.Combine(s.SupportUploadFolder, set.Id)).FullName;
                        File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(field("fileName") ?? "file1")), data);
                        Ok(ctx);
                        return;
                    }
                    case "end-request":
                    {
                        var set = find(ctx, ctx.Form["fileSetId"]);
                        if (set == null)
                            return;
                        set.Ended = true;
                        Ok(ctx);
                        return;
                    }
                    case "send-file-notifications":
                    {
                        var form = ctx.Form;
                        var set = find(ctx, form["fileSetId"]);
                        if (set == null)
                            return;
                        if (set.ApiKey != form["apiKey"] || set.AuthToken != form["authToken"] || !set.Ended)
                        {
                            Fail(ctx, 403, "Not allowed");
                            return;
                        }
                        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(s.SupportUploadFolder, set.Id)).FullName, "notification.txt"), $"To: {set.EmailTo}\nSubject: {set.Subject}\n");
                        Ok(ctx);
                        return;
                    }
                    default:
                        Fail(ctx, 400, "Unknown method");
                        return;
                }
            }, true);
        }

        static void Ok(Ctx ctx) => ctx.Reply(200, new { Code = 0, Description = "OK" });

        static void Fail(Ctx ctx, int status, string message) => ctx.Reply(status, new { Code = status, Description = message });
    }
}
