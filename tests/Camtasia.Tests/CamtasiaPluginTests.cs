using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Composition.Catalogs;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using Xunit;

namespace Camtasia.Tests
{
    public class CamtasiaPluginTests : IDisposable
    {
        private const string CamtasiaId = "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "camtasia-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));

        public CamtasiaPluginTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Package_LoadsThroughMefAsOneOutputWithTheHostsThreadingMode()
        {
            var output = LoadOutput();

            Assert.Equal(CamtasiaId, output.Id);
            Assert.Equal(CamtasiaId, output.PluginId);
            Assert.Equal("Send to Camtasia", output.Name);
            Assert.Equal(OutputThreadingMode.Foreground, output.ThreadingMode);
            Assert.True(output.SupportsImages && output.SupportsAnimatedGifs && output.SupportsVideos);
        }

        [Fact]
        public void Menu_SendQueuesTheOutputAndOptionsRunsOnClick()
        {
            var items = LoadOutput().GetMenu().OfType<ButtonOutputMenuItem>().ToList();

            Assert.Equal(new[] { "Send capture to Camtasia", "Options..." }, items.Select(x => x.Text));
            Assert.Equal(MenuItemOutputTiming.QueueOutput, items[0].OutputTiming);
            Assert.Equal(MenuItemOutputTiming.MenuItemClick, items[1].OutputTiming);
            Assert.NotNull(items[1].Callback);
        }

        private ObsaDexOutput LoadOutput()
        {
            var package = Path.Combine(_dir, "package");
            ZipFile.ExtractToDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Camtasia.tscplugin"), package);
            using (var catalog = new FilteredDirectoryCatalog(package, new AllFiles()))
            using (var container = new CompositionContainer(catalog))
            {
                var feature = container.GetExportedValues<IFeature>().Single();
                var context = new AppContextProvider();
                context.Add<IPluginContext>(new PluginContext(Path.Combine(_dir, "prefs")));
                feature.Initialize(context);
                return feature.GetModules().OfType<ObsaDexOutput>().Single();
            }
        }

        private sealed class AllFiles : ICatalogFilter
        {
            public IEnumerable<string> FilterFiles(IEnumerable<string> filePaths) => filePaths;
        }

        private sealed class PluginContext : IPluginContext
        {
            private readonly string _root;

            public PluginContext(string root) => _root = root;

            public nint GetParentWindowHwnd() => 0;

            public string GetPreferencesDirectory(string id) => Path.Combine(_root, id);

            public string GetPreferencesDirectory(string pluginId, string moduleId) => Path.Combine(_root, pluginId, moduleId);

            public string GetProductName() => "Host";

            public string GetServerEnvironment() => "Live";
        }
    }
}
