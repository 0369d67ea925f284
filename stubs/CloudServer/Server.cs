// Stand-in for the product's cloud services (sign-in service, storage, presentation, profiles, assets...):
// one HttpListener on 127.0.0.1:<port>. Each endpoint group lives in its own file and registers
// its routes in a static Register(CloudServer) method, listed once in Groups below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace CloudServer
{
    public partial class CloudServer : IDisposable
    {
        // One line per endpoint group.
        static readonly Action<CloudServer>[] Groups =
        {
            SignIn.Register,
            Storage.Register,
            Presentation.Register,
            Profiles.Register,
            Assessments.Register,
            Library.Register,
            Assets.Register,
            IdentityProduct.Register,
            Support.Register,
            Outputs.Register,
        };

        readonly HttpListener _listener = new HttpListener();
        readonly List<(string method, string[] segments, Action<Ctx> handler, bool anonymous)> _routes = new List<(string, string[], Action<Ctx>, bool)>();

        public int Port { get; }
        public string BaseUrl => $"http://127.0.0.1:{Port}";

        public CloudServer(int port)
        {
            Port = port;
            foreach (var group in Groups)
                group(this);
        }

        /// <summary>Adds a route. Template segments: literal, {name} (one segment) or {*name} (the rest of the path).
        /// Unless anonymous, a request without a valid bearer token gets 401 (ctx.Grant, ctx.User are set from the token).</summary>
        public void Route(string method, string template, Action<Ctx> handler, bool anonymous = false)
        {
            _routes.Add((method, Split(template), handler, anonymous));
        }

        public void Start()
        {
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            Task.Run(Loop);
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }

        async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            Ctx ctx;
            try
            {
                ctx = new Ctx(this, context.Request);
            }
            catch (Exception)
            {
                context.Response.Abort();
                return;
            }
            try
            {
                Dispatch(ctx);
            }
            catch (Exception ex)
            {
                ctx.Reply(500, new { message = ex.Message });
            }
            var response = context.Response;
            try
            {
                response.StatusCode = ctx.Status;
                foreach (var header in ctx.OutHeaders)
                    response.Headers[header.Key] = header.Value;
                if (ctx.Out != null)
                {
                    response.ContentType = ctx.OutType;
                    response.ContentLength64 = ctx.Out.Length;
                    response.OutputStream.Write(ctx.Out, 0, ctx.Out.Length);
                }
                response.Close();
            }
            catch (Exception)
            {
                response.Abort();
            }
        }

        void Dispatch(Ctx ctx)
        {
            var path = Split(ctx.Path);
            bool pathKnown = false;
            foreach (var route in _routes)
            {
                var values = Match(route.segments, path);
                if (values == null)
                    continue;
                pathKnown = true;
                if (!string.Equals(route.method, ctx.Method, StringComparison.OrdinalIgnoreCase))
                    continue;
                ctx.Route = values;
                if (!route.anonymous && ctx.Grant == null)
                {
                    ctx.Reply(401, new { message = "Missing or invalid access token." });
                    return;
                }
                route.handler(ctx);
                return;
            }
            ctx.Reply(pathKnown ? 405 : 404, new { message = "No such endpoint: " + ctx.Method + " " + ctx.Path });
        }

        static string[] Split(string path) => path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        static Dictionary<string, string> Match(string[] template, string[] path)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < template.Length; i++)
            {
                var t = template[i];
                if (t.StartsWith("{*"))
                {
                    values[t.Substring(2, t.Length - 3)] = string.Join("/", path.Skip(i).Select(Uri.UnescapeDataString));
                    return values;
                }
                if (i >= path.Length)
                    return null;
                if (t.StartsWith("{"))
                    values[t.Substring(1, t.Length - 2)] = Uri.UnescapeDataString(path[i]);
                else if (!string.Equals(t, path[i], StringComparison.OrdinalIgnoreCase))
                    return null;
            }
            return template.Length == path.Length ? values : null;
        }

        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: CloudServer.exe <port> [--user email:password[:display name]]... [--client id:secret]... [--agent name:email]... [--output id:version:architectureVersion:package file]...");
                return 2;
            }
            using (var server = new CloudServer(port))
            {
                for (int i = 1; i + 1 < args.Length; i += 2)
                {
                    var parts = args[i + 1].Split(new[] { ':' }, 3);
                    if (args[i] == "--user")
                        Console.WriteLine("user " + server.AddUser(parts[0], parts[1], parts.Length > 2 ? parts[2] : parts[0]).ObsaDexId + " " + parts[0]);
                    else if (args[i] == "--client")
                        server.AddClient(parts[0], parts[1]);
                    else if (args[i] == "--agent")
                        server.SupportAgents[parts[0]] = parts[1];
                    else if (args[i] == "--output")
                    {
                        parts = args[i + 1].Split(new[] { ':' }, 4);
                        server.OutputPackages[parts[0]] = new OutputPackage { Version = new Version(parts[1]), ArchitectureVersion = new Version(parts[2]), Data = System.IO.File.ReadAllBytes(parts[3]) };
                    }
                }
                server.Start();
                Console.WriteLine("listening on " + server.BaseUrl);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
            return 0;
        }
    }
}
