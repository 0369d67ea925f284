using System;
using System.IO;
using System.Linq;
using SupportTool.Main;
using Xunit;

namespace SupportTool.Tests
{
    public class CollectionTests
    {
        // DxDiag runs the tool once per AppDomain (static constructor), so each collection runs in
        // a fresh domain.
        static string[] CollectInNewDomain(string ticket)
        {
            var domain = AppDomain.CreateDomain("collect", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                domain.SetData("ticket", ticket);
                domain.DoCallBack(Collect);
                return (string[])domain.GetData("entries");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static void Collect()
        {
            var domain = AppDomain.CurrentDomain;
            new ConfigFileHelper().UpdateConfigProperties("Snagit 2019");
            var manager = new Manager("agent@example.com", (string)domain.GetData("ticket"));
            manager.CreateTempWorkspace();
            manager.CollectFiles();
            manager.ZipWorkspace();
            var zip = Path.Combine(Path.GetTempPath(), $"{manager.TicketId}-ObsaDexSupport.zip");
            string[] entries;
            using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
                entries = archive.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            manager.CleanUp();
            domain.SetData("entries", entries.Concat(new[] { "cleaned:" + !File.Exists(zip) }).ToArray());
        }

        // The .tscsupport file of the chosen app points the collectors at its files.
        static string SetUpProductFiles()
        {
            Env.Reset();
            var dir = Path.Combine(Env.Root, "product-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(Path.GetTempPath(), "StDiag*"))
                File.Delete(file);
            var diag = "StDiag" + Guid.NewGuid().ToString("N");
            var old = DateTime.Now.AddHours(-1);
            File.SetLastWriteTime(Env.WriteFile(Path.Combine(Path.GetTempPath(), diag + "_old.txt"), "old"), old);
            Env.WriteFile(Path.Combine(Path.GetTempPath(), diag + "_new.txt"), "new");
            File.SetLastWriteTime(Env.WriteFile(Path.Combine(dir, "dumps", "old.dmp"), "old"), old);
            Env.WriteFile(Path.Combine(dir, "dumps", "new.dmp"), "new");
            Env.WriteFile(Path.Combine(dir, "features.json"), "{}");
            Env.WriteFile(Path.Combine(dir, "RegInfo.ini"), "[reg]");
            Env.WriteFile(Path.Combine(Env.LocalData, "Snagit 2019.tscsupport"), Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                Version = "1.0.0",
                ProductDiag = diag,
                CrashDumpPath = Path.Combine(dir, "dumps"),
                FeaturePath = Path.Combine(dir, "features.json"),
                RegInfoPath = Path.Combine(dir, "RegInfo.ini")
            }));
            return diag;
        }

        [Fact]
        public void CollectsProductFilesDxDiagAndNewestDiagAndDumpIntoTicketZip()
        {
            var diag = SetUpProductFiles();

            var entries = CollectInNewDomain("4711");

            Assert.Equal(new[] { "DxDiag.txt", "RegInfo.ini", diag + "_new.txt", "features.json", "new.dmp", "cleaned:True" }, entries);
        }

        [Fact]
        public void FailingDxDiagLeavesTheRestOfTheCollection()
        {
            var diag = SetUpProductFiles();
            // A folder where the report should go makes dxdiag fail with a non-zero exit code.
            var blocker = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DxDiag.txt")).FullName;
            string[] entries;
            try
            {
                entries = CollectInNewDomain("4712");
            }
            finally
            {
                Directory.Delete(blocker);
            }

            Assert.Equal(new[] { "RegInfo.ini", diag + "_new.txt", "features.json", "new.dmp", "cleaned:True" }, entries);
        }
    }
}
