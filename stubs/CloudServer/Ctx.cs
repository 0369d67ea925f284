// Stand-in for the product's cloud services: one request/response as the endpoint handlers see it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public sealed class Ctx
    {
        public string Method { get; }
        public string Path { get; }
        public NameValueCollection Query { get; }
        public NameValueCollection Headers { get; }
        public string ContentType { get; }
        public byte[] Body { get; }
        public Dictionary<string, string> Route { get; set; }

        /// <summary>The account the bearer token stands for (On-Behalf-Of honoured for client tokens), or null.</summary>
        public Account User { get; }
        public Grant Grant { get; }

        public int Status { get; private set; } = 200;
        public byte[] Out { get; private set; }
        public string OutType { get; private set; }
        public Dictionary<string, string> OutHeaders { get; } = new Dictionary<string, string>();

        public Ctx(CloudServer server, HttpListenerRequest request)
        {
            Method = request.HttpMethod;
            Path = request.Url.AbsolutePath;
            Query = request.QueryString;
            Headers = request.Headers;
            ContentType = request.ContentType ?? "";
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                Body = ms.ToArray();
            }
            var auth = Headers["Authorization"];
            if (auth != null && auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                Grant = server.FindGrant(auth.Substring(7).Trim());
                User = Grant?.User;
                var onBehalfOf = Headers["On-Behalf-Of"];
                if (Grant != null && Grant.User == null && !string.IsNullOrEmpty(onBehalfOf))
                    User = server.FindUser(onBehalfOf);
            }
        }

        public string this[string routeValue] => Route[routeValue];

        /// <summary>Who is calling: the user, else the client of a client-credentials token.</summary>
        public string Caller => User?.ObsaDexId ?? "client:" + Grant?.ClientId;

        public string Text => Encoding.UTF8.GetString(Body);

        public JToken Json => Body.Length == 0 ? JValue.CreateNull() : JToken.Parse(Text);

        public NameValueCollection Form => HttpUtility.ParseQueryString(Text);

        /// <summary>Parts of a multipart/form-data body: (name, data).</summary>
        public List<(string name, byte[] data)> Parts()
        {
            var result = new List<(string, byte[])>();
            var boundaryAt = ContentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (boundaryAt < 0)
                return result;
            var boundary = Encoding.ASCII.GetBytes("--" + ContentType.Substring(boundaryAt + 9).Trim('"'));
            var starts = new List<int>();
            for (int i = IndexOf(Body, boundary, 0); i >= 0; i = IndexOf(Body, boundary, i + boundary.Length))
                starts.Add(i);
            for (int p = 0; p + 1 < starts.Count; p++)
            {
                int headerStart = starts[p] + boundary.Length + 2;
                int headerEnd = IndexOf(Body, Encoding.ASCII.GetBytes("\r\n\r\n"), headerStart);
                var headers = Encoding.UTF8.GetString(Body, headerStart, headerEnd - headerStart);
                var nameAt = headers.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
                var name = headers.Substring(nameAt + 5).Split(';', '\r')[0].Trim().Trim('"');
                int dataStart = headerEnd + 4;
                var data = new byte[starts[p + 1] - 2 - dataStart];
                Array.Copy(Body, dataStart, data, 0, data.Length);
                result.Add((name, data));
            }
            return result;
        }

        static int IndexOf(byte[] haystack, byte[] needle, int from)
        {
            for (int i = from; i <= haystack.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && haystack[i + j] == needle[j]) j++;
                if (j == needle.Length) return i;
            }
            return -1;
        }

        /// <summary>Sets the answer: a string is sent as text, a byte array as is, anything else as JSON.</summary>
        public void Reply(int status, object body = null, string contentType = null)
        {
            Status = status;
            switch (body)
            {
                case null:
                    Out = null;
                    break;
                case byte[] bytes:
                    Out = bytes;
                    OutType = contentType ?? "application/octet-stream";
                    break;
                case string text:
                    Out = Encoding.UTF8.GetBytes(text);
                    OutType = contentType ?? "text/plain; charset=utf-8";
                    break;
                default:
                    Out = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                    OutType = "application/json; charset=utf-8";
                    break;
            }
        }
    }
}
