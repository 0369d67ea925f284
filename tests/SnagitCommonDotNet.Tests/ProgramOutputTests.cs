using System.Collections.Generic;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class ProgramOutputTests
    {
        private static string ProgramFile => Path.Combine(Env.SettingsDir, "ProgramOutputs.xml");

        private static ProgramOutputManager NewManager(params string[] installed)
        {
            var container = Env.Container;
            File.Delete(ProgramFile);
            Env.Host.InstalledPrograms.Clear();
            Env.Host.InstalledPrograms.UnionWith(installed);
            return new ProgramOutputManager(
                container.Resolve<IProgramOutputManagerController>(),
                container.Resolve<IParentWindowWrapper>(),
                container.Resolve<ISettingsSerializer<List<ProgramOutputSettings>>>());
        }

        [Fact]
        public void FirstRunKeepsTheInstalledDefaultsAndSavesThemAsXml()
        {
            var manager = NewManager("mspaint.exe", "wmplayer.exe");

            Assert.Equal(new[] { "mspaint.exe", "wmplayer.exe" }, manager.ProgramOutputs.Select(x => x.Executable));
            Assert.Contains("<Executable>wmplayer.exe</Executable>", File.ReadAllText(ProgramFile));
            Assert.Equal(new[] { "mspaint.exe" }, manager.GetProgramsForShareType(DocumentShareType.ImageShareType).Select(x => x.Executable));
            Assert.Equal(new[] { "wmplayer.exe" }, manager.GetProgramsForShareType(DocumentShareType.VideoShareType).Select(x => x.Executable));
            Assert.Equal(new[] { "wmplayer.exe" }, manager.GetProgramsForShareType(DocumentShareType.AnimatedImageShareType).Select(x => x.Executable));
        }

        [Fact]
        public void SavedProgramsAreLoadedAndThoseNoLongerInstalledAreDropped()
        {
            NewManager();
            var serializer = Env.Container.Resolve<ISettingsSerializer<List<ProgramOutputSettings>>>();
            serializer.Serialize("ProgramOutputs.xml", new List<ProgramOutputSettings>
            {
                new ProgramOutputSettings { DisplayName = "Viewer", Executable = "viewer.exe", Parameters = "-o", IsImageOutput = true },
                new ProgramOutputSettings { DisplayName = "Gone", Executable = "gone.exe", IsVideoOutput = true },
            });
            Env.Host.InstalledPrograms.Add("viewer.exe");

            var manager = new ProgramOutputManager(Env.Host, Env.Container.Resolve<IParentWindowWrapper>(), serializer);

            var program = Assert.Single(manager.ProgramOutputs);
            Assert.Equal("Viewer", program.DisplayName);
            Assert.Single(serializer.MigrateAndDeserialize("ProgramOutputs.xml"));
        }
    }
}
