// Stand-in for the output plug-in update service: GET outputs/manifest.xml lists the published packages
// (id, version, architecture version, download URL) and GET outputs/packages/{id} serves a package's bytes.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Xml.Linq;

namespace CloudServer
{
    public partial class CloudServer
    {
        /// <summary>Published output plug-in packages by plug-in id.</summary>
        public ConcurrentDictionary<string, OutputPackage> OutputPackages { get; } = new ConcurrentDictionary<string, OutputPackage>();
    }

    public sealed class OutputPackage
    {
        public Version Version { get; set; }
        public Version ArchitectureVersion { get; set; }
        public byte[] Data { get; set; }
    }

    static class Outputs
    {
        public static void Register(CloudServer s)
        {
            s.Route("GET", "outputs/manifest.xml", ctx => ctx.Reply(200,
                new XElement("outputs", s.OutputPackages.Select(p => new XElement("output", new XAttribute("id", p.Key),
                    new XElement("version", p.Value.Version),
                    new XElement("architectureVersion", p.Value.ArchitectureVersion),
                    new XElement("file", s.BaseUrl + "/outputs/packages/" + Uri.EscapeDataString(p.Key))))).ToString(),
                "text/xml; charset=utf-8"), anonymous: true);
            s.Route("GET", "outputs/packages/{id}", ctx =>
            {
                if (s.OutputPackages.TryGetValue(ctx["id"], out var package)) ctx.Reply(200, package.Data);
                else ctx.Reply(404, new { message = "No such package." });
            }, anonymous: true);
        }
    }
}
