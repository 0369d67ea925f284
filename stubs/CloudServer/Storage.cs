// Stand-in for the storage service (/v6/files: chunked upload, complete, copy, owner, delete, metadata),
// the file metadata service (api/v5), the thumbnail service (api/v2) and the blob host (/blobs) they point to.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    static class Storage
    {
        class StoredFile
        {
            public string Id, Name, Owner, ParentId, Kind, SourceUrl, ContentType, XmpId;
            public readonly ConcurrentDictionary<long, byte[]> Chunks = new ConcurrentDictionary<long, byte[]>();
            public bool Complete;
            public DateTime Uploaded = DateTime.UtcNow;
            public List<JToken> Metadata = new List<JToken>();
            public List<JToken> Processing = new List<JToken>();
        }

        public static void Register(CloudServer s)
        {
            var files = new ConcurrentDictionary<string, StoredFile>();
            var blobs = new ConcurrentDictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            Func<StoredFile, string> contentUrl = f => $"{s.BaseUrl}/blobs/{f.Id}/{Uri.EscapeDataString(f.Name ?? "file")}";

            // Finds the file and checks the caller owns it; replies 404/403 otherwise.
            Func<Ctx, string, StoredFile> owned = (ctx, id) =>
            {
                if (!files.TryGetValue(id ?? "", out var f))
                {
                    ctx.Reply(404, new { message = "No file " + id });
                    return null;
                }
                if (f.Owner != ctx.Caller)
                {
                    ctx.Reply(403, new { message = "The file belongs to someone else." });
                    return null;
                }
                return f;
            };
            Func<Ctx, StoredFile, object> created = (ctx, f) =>
            {
                files[f.Id] = f;
                return new { fileId = f.Id, fileUri = $"{s.BaseUrl}/v6/files/{f.Id}" };
            };
            Func<StoredFile, object> metadata = f => new
            {
                fileName = f.Name,
                fileId = f.Id,
                isComplete = f.Complete,
                contentUri = f.Complete ? contentUrl(f) : null,
                sourceUri = f.SourceUrl,
                uploadedChunks = f.Chunks.OrderBy(c => c.Key).Select(c => new { index = c.Key, sizeInBytes = c.Value.Length }),
                ownerObsaDexId = f.Owner,
            };
            Action<StoredFile> publish = f =>
            {
                f.Complete = true;
                blobs[$"{f.Id}/{f.Name ?? "file"}"] = f.Chunks.OrderBy(c => c.Key).SelectMany(c => c.Value).ToArray();
            };

            s.Route("POST", "/v6/files", ctx =>
            {
                var body = ctx.Json;
                var copyOf = (string)body["fileId"];
                if (copyOf != null)
                {
                    var source = owned(ctx, copyOf);
                    if (source == null) return;
                    var copy = new StoredFile { Id = NewId(), Name = source.Name, Owner = ctx.Caller, ContentType = source.ContentType };
                    foreach (var chunk in source.Chunks) copy.Chunks[chunk.Key] = chunk.Value;
                    var answer = created(ctx, copy);
                    if (source.Complete) publish(copy);
                    ctx.Reply(201, answer);
                    return;
                }
                var fileName = (string)body["fileName"];
                if (string.IsNullOrWhiteSpace(fileName) && body["fileUrl"] == null)
                {
                    ctx.Reply(422, new { message = "fileName is required." });
                    return;
                }
                ctx.Reply(201, created(ctx, new StoredFile
                {
                    Id = NewId(), Name = fileName, Owner = ctx.Caller,
                    SourceUrl = (string)body["fileUrl"], ContentType = (string)body["contentType"],
                }));
            });

            s.Route("POST", "/v6/files/{parentId}/{type}", ctx =>
            {
                if (ctx["type"] == "complete" || ctx["type"] == "process")
                {
                    var f = owned(ctx, ctx["parentId"]);
                    if (f == null) return;
                    if (ctx["type"] == "process")
                    {
                        f.Processing.Add(ctx.Json);
                        ctx.Reply(202);
                        return;
                    }
                    var missing = ctx.Json["expectedChunks"]
                        .Where(c => !f.Chunks.TryGetValue((long)c["index"], out var data) || data.Length != (int)c["sizeInBytes"])
                        .ToList();
                    if (missing.Count > 0)
                    {
                        ctx.Reply(409, new { missingChunks = missing });
                        return;
                    }
                    publish(f);
                    ctx.Reply(204);
                    return;
                }
                var parent = owned(ctx, ctx["parentId"]);
                if (parent == null) return;
                ctx.Reply(201, created(ctx, new StoredFile { Id = NewId(), Name = (string)ctx.Json["fileName"], Owner = ctx.Caller, ParentId = parent.Id, Kind = ctx["type"] }));
            });

            s.Route("PUT", "/v6/files/{id}", ctx =>
            {
                var f = owned(ctx, ctx["id"]);
                if (f == null) return;
                if (ctx.ContentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var part in ctx.Parts())
                        if (part.name.StartsWith("chunkData.") && long.TryParse(part.name.Substring(10), out long index))
                            f.Chunks[index] = part.data;
                    ctx.Reply(200);
                    return;
                }
                var newOwner = (string)ctx.Json["newObsaDexId"];
                if (s.FindUser(newOwner) == null)
                {
                    ctx.Reply(422, new { message = "Unknown new owner " + newOwner });
                    return;
                }
                f.Owner = newOwner;
                ctx.Reply(200, metadata(f));
            });

            s.Route("GET", "/v6/files/{id}", ctx =>
            {
                var f = owned(ctx, ctx["id"]);
                if (f != null) ctx.Reply(200, metadata(f));
            });

            s.Route("DELETE", "/v6/files/{id}", ctx =>
            {
                var f = owned(ctx, ctx["id"]);
                if (f == null) return;
                files.TryRemove(f.Id, out _);
                foreach (var key in blobs.Keys.Where(k => k.StartsWith(f.Id + "/")).ToList())
                    blobs.TryRemove(key, out _);
                ctx.Reply(204);
            });

            // File metadata service.
            Func<StoredFile, object> metadataResponse = f => new
            {
                Id = f.Id,
                Metadata = f.Metadata,
                Thumbnails = new object[0],
                IsReady = f.Complete,
                UploadDateTime = f.Uploaded,
                ViewCount = 0,
                ContentUrl = contentUrl(f),
                SourceUrl = f.SourceUrl,
            };
            s.Route("GET", "/api/v5/{id}", ctx =>
            {
                var f = owned(ctx, ctx["id"]);
                if (f != null) ctx.Reply(200, metadataResponse(f));
            });
            s.Route("POST", "/api/v5/batchQuery", ctx =>
            {
                var ids = ((string)ctx.Json["FileUris"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                ctx.Reply(200, ids.Select(id => files.TryGetValue(id.Trim(), out var f) && f.Owner == ctx.Caller
                    ? (object)new { Result = metadataResponse(f), StatusCode = 0 }
                    : new { Result = (object)null, StatusCode = 404 }));
            });
            s.Route("PUT", "/api/v5/{id}/metadata", ctx =>
            {
                var f = owned(ctx, ctx["id"]);
                if (f == null) return;
                foreach (var entry in ctx.Json)
                {
                    f.Metadata.RemoveAll(m => (string)m["Name"] == (string)entry["Name"]);
                    f.Metadata.Add(entry);
                }
                ctx.Reply(204);
            });
            s.Route("PUT", "/api/v5/{id}/xmp", ctx =>
            {
                var f = owned(ctx, ctx["id"]);
                if (f == null) return;
                f.XmpId = (string)ctx.Json["xmpId"];
                ctx.Reply(200, new[] { new { Result = metadataResponse(f), StatusCode = 0 } });
            });

            // Thumbnail service: each requested thumbnail becomes a blob beside the file's content.
            s.Route("POST", "/api/v2", ctx =>
            {
                var request = ctx.Json;
                var f = owned(ctx, (string)request["FileId"]);
                if (f == null) return;
                if (!f.Complete)
                {
                    ctx.Reply(422, new { message = "The file is not complete." });
                    return;
                }
                var source = blobs[$"{f.Id}/{f.Name ?? "file"}"];
                foreach (var t in request["Thumbnails"])
                {
                    var folder = (string)t["Folder"];
                    blobs[$"{f.Id}/{(string.IsNullOrWhiteSpace(folder) ? "" : folder + "/")}{t["FileName"]}"] = source;
                }
                ctx.Reply(202);
            });

            Action<Ctx> blob = ctx =>
            {
                if (blobs.TryGetValue(ctx["path"], out var data))
                    ctx.Reply(200, ctx.Method == "HEAD" ? null : data);
                else
                    ctx.Reply(404);
            };
            s.Route("GET", "/blobs/{*path}", blob, anonymous: true);
            s.Route("HEAD", "/blobs/{*path}", blob, anonymous: true);
        }

        static string NewId() => Guid.NewGuid().ToString("N");
    }
}
