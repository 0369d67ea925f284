// Stand-in for the presentation (video sharing) service: user profile and provisioning, folders,
// media (create, get, complete, delete), groups and the instance information.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    static class Presentation
    {
        class Folder { public string Hash, Name, ParentHash, ObsaDexId; }
        class Media { public string Hash, Title, Owner, ParentFolderHash, StorageFileId; public JToken Privacy, TranscriptionOption, Completion; }
        class Member { public string EmailAddress, RoleType; }

        public static void Register(CloudServer s)
        {
            var folders = new ConcurrentDictionary<string, Folder>();
            var roots = new ConcurrentDictionary<string, Folder>();
            var media = new ConcurrentDictionary<string, Media>();
            var provisioned = new ConcurrentDictionary<string, object>();
            var groups = new ConcurrentDictionary<string, (List<Member> members, List<string> videos)>();

            Func<Ctx, bool> needUser = ctx =>
            {
                if (ctx.User != null) return true;
                ctx.Reply(403, new { message = "This call needs a user." });
                return false;
            };
            Func<string, Folder> rootOf = id => roots.GetOrAdd(id, _ =>
            {
                var root = new Folder { Hash = NewHash(), Name = "root", ObsaDexId = id };
                folders[root.Hash] = root;
                return root;
            });

            s.Route("GET", "/api/v1/user/profile", ctx =>
            {
                if (needUser(ctx)) ctx.Reply(200, new { ObsaDexId = ctx.User.ObsaDexId, EmailAddress = ctx.User.Email, DisplayName = ctx.User.DisplayName });
            });

            s.Route("POST", "/api/v1/user", ctx =>
            {
                var body = ctx.Json;
                var account = (string)body["ObsaDexId"] != null ? s.FindUser((string)body["ObsaDexId"]) : s.FindUserByEmail((string)body["EmailAddress"]);
                if (account == null && (string)body["ObsaDexId"] != null)
                {
                    ctx.Reply(404, new { message = "No such user." });
                    return;
                }
                if (account == null && string.IsNullOrWhiteSpace((string)body["EmailAddress"]))
                {
                    ctx.Reply(422, new { message = "An email address is required." });
                    return;
                }
                account = account ?? s.AddUser((string)body["EmailAddress"], null, (string)body["DisplayName"] ?? (string)body["EmailAddress"]);
                var user = new { ObsaDexId = account.ObsaDexId, EmailAddress = account.Email, DisplayName = account.DisplayName };
                provisioned[account.ObsaDexId] = user;
                ctx.Reply(200, user);
            });

            s.Route("GET", "/api/v1/folder/root", ctx =>
            {
                var id = ctx.Query["userId"];
                if (s.FindUser(id) == null) ctx.Reply(404, new { message = "No such user." });
                else if (id != ctx.Caller) ctx.Reply(403, new { message = "Not your folder." });
                else ctx.Reply(200, rootOf(id));
            });

            Action<Ctx> createFolder = ctx =>
            {
                var body = ctx.Json;
                var owner = (string)body["ObsaDexId"];
                if (owner != ctx.Caller)
                {
                    ctx.Reply(403, new { message = "Not your folder." });
                    return;
                }
                Folder parent;
                if (ctx.Route.TryGetValue("parent", out var parentHash))
                {
                    if (!folders.TryGetValue(parentHash, out parent) || parent.ObsaDexId != owner)
                    {
                        ctx.Reply(404, new { message = "No such folder." });
                        return;
                    }
                }
                else
                    parent = rootOf(owner);
                var folder = new Folder { Hash = NewHash(), Name = (string)body["Name"], ParentHash = parent.Hash, ObsaDexId = owner };
                folders[folder.Hash] = folder;
                ctx.Reply(200, folder);
            };
            s.Route("POST", "/api/v1/folder", createFolder);
            s.Route("POST", "/api/v1/folder/{parent}", createFolder);

            Func<Ctx, Media> ownMedia = ctx =>
            {
                if (!media.TryGetValue(ctx["hash"], out var m)) ctx.Reply(404, new { message = "No such media." });
                else if (m.Owner != ctx.Caller) ctx.Reply(403, new { message = "Not your media." });
                else return m;
                return null;
            };
            Func<Media, object> dto = m => new { m.Hash, m.Title, m.StorageFileId, m.ParentFolderHash, m.Privacy, m.TranscriptionOption, Completion = m.Completion };

            s.Route("POST", "/api/v3/media", ctx =>
            {
                if (!needUser(ctx)) return;
                var body = ctx.Json;
                var parent = (string)body["ParentFolderHash"];
                if (parent != null && !folders.ContainsKey(parent))
                {
                    ctx.Reply(404, new { message = "No such folder." });
                    return;
                }
                var m = new Media
                {
                    Hash = NewHash(), Title = (string)body["Title"], Owner = ctx.Caller, ParentFolderHash = parent ?? rootOf(ctx.Caller).Hash,
                    Privacy = body["Privacy"], TranscriptionOption = body["TranscriptionOption"],
                };
                media[m.Hash] = m;
                ctx.Reply(201, dto(m));
            });
            s.Route("GET", "/api/v3/media/{hash}", ctx =>
            {
                var m = ownMedia(ctx);
                if (m != null) ctx.Reply(200, dto(m));
            });
            s.Route("PUT", "/api/v3/media/{hash}", ctx =>
            {
                var m = ownMedia(ctx);
                if (m == null) return;
                var body = ctx.Json;
                if (string.IsNullOrWhiteSpace((string)body["MediaFileId"]))
                {
                    ctx.Reply(400, new { message = "MediaFileId is required." });
                    return;
                }
                m.StorageFileId = (string)body["MediaFileId"];
                m.Completion = body;
                ctx.Reply(202);
            });
            s.Route("DELETE", "/api/v3/media/{hash}", ctx =>
            {
                var m = ownMedia(ctx);
                if (m == null) return;
                media.TryRemove(m.Hash, out _);
                ctx.Reply(204);
            });

            Func<string, (List<Member> members, List<string> videos)> group = g => groups.GetOrAdd(g, _ => (new List<Member>(), new List<string>()));
            s.Route("GET", "/api/v1/group/{group}/members", ctx =>
            {
                if (groups.TryGetValue(ctx["group"], out var g)) ctx.Reply(200, g.members);
                else ctx.Reply(404, new { message = "No such group." });
            });
            s.Route("POST", "/api/v1/group/{group}/members", ctx =>
            {
                var g = group(ctx["group"]);
                var member = ctx.Json.ToObject<Member>();
                lock (g.members)
                {
                    if (g.members.Any(x => string.Equals(x.EmailAddress, member.EmailAddress, StringComparison.OrdinalIgnoreCase)))
                    {
                        ctx.Reply(409, new { message = "Already a member." });
                        return;
                    }
                    g.members.Add(member);
                }
                ctx.Reply(200);
            });
            Action<Ctx> videos = ctx =>
            {
                var hash = (string)ctx.Json["VideoHash"];
                if (!media.ContainsKey(hash ?? ""))
                {
                    ctx.Reply(422, new { message = "No such media." });
                    return;
                }
                if (!groups.TryGetValue(ctx["group"], out var g))
                {
                    ctx.Reply(404, new { message = "No such group." });
                    return;
                }
                lock (g.videos)
                {
                    g.videos.Remove(hash);
                    if (ctx.Method == "POST") g.videos.Add(hash);
                }
                ctx.Reply(200);
            };
            s.Route("POST", "/api/v1/group/{group}/videos", videos);
            s.Route("DELETE", "/api/v1/group/{group}/videos", videos);

            s.Route("GET", "/api/v1/instanceinformation", ctx =>
                ctx.Reply(200, new { InstanceDescription = "Local stand-in at " + s.BaseUrl, TenantId = s.TenantId, ClientId = s.InstanceClientId }), anonymous: true);
        }

        static string NewHash() => Guid.NewGuid().ToString("N").Substring(0, 12);
    }

    public partial class CloudServer
    {
        /// <summary>What the presentation service's instance information reports.</summary>
        public string TenantId { get; set; } = "local";
        public string InstanceClientId { get; set; } = "local-present";
    }
}
