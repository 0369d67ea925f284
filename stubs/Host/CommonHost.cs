// Stand-in for the native host's side of the common library (014): it starts 014 as the host does
// (DependencyInjection.Initialize, then its own controllers), and each command makes the calls the
// host's interop layer makes on 014's I*Interop objects. Cloud base URL (redirects, asset service for the
// dynamic resources): OBSADEX_CLOUD_URL; output manifest URL: OBSADEX_OUTPUT_MANIFEST_URL (default <cloud>/outputs/manifest.xml).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using SnagitCommonDotNet;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.VideoFromImages;

[assembly: InternalsVisibleTo("Host.Tests")]

namespace Host
{
    internal sealed class CommonHost
    {
        public HostOutputController Output { get; private set; }

        public HostFeatureSwitchController FeatureSwitches { get; } = new HostFeatureSwitchController();

        public HostIdentityWrapperController IdentityWrapper { get; } = new HostIdentityWrapperController();

        public HostTrackerbirdController Trackerbird { get; } = new HostTrackerbirdController();

        public HostIPCNotifyController IPCNotify { get; } = new HostIPCNotifyController();

        public static CommonHost Start()
        {
            var cloud = new Uri(Environment.GetEnvironmentVariable("OBSADEX_CLOUD_URL") ?? "http://127.0.0.1:5080/");
            var manifest = Environment.GetEnvironmentVariable("OBSADEX_OUTPUT_MANIFEST_URL") ?? new Uri(cloud, "outputs/manifest.xml").ToString();
            var host = new CommonHost { Output = new HostOutputController(manifest) };
            var licensing = new HostLicensing();
            // The host creates its per-user data folder at start (014 keeps DynamicResources.json there).
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex", "Snagit", "21"));

            DependencyInjection.Initialize();
            var c = Dependency.DependencyContainer;
            c.RegisterInstance<IOutputController>(host.Output);
            c.RegisterInstance<IAboutDialogController>(new HostAboutDialogController());
            c.RegisterInstance<ISignInContextController>(new HostSignInContextController("obsadex-desktop"));
            c.RegisterInstance<IFeatureSwitchController>(host.FeatureSwitches);
            c.RegisterInstance<IAppUtilsController>(new HostAppUtilsController());
            c.RegisterInstance<IProgramOutputManagerController>(new HostProgramOutputManagerController());
            c.RegisterInstance<IRegistrationManager>(licensing);
            c.RegisterInstance<ILicensingWrapperController>(licensing);
            c.RegisterInstance<IObsaDexIdentityWrapperController>(host.IdentityWrapper);
            c.RegisterInstance<ITrackerbirdController>(host.Trackerbird);
            c.RegisterInstance<IIPCNotifyController>(host.IPCNotify);
            c.RegisterInstance<IRedirect>(new HostRedirect(cloud));
            c.RegisterInstance<ICrashInNativeController>(new HostCrashControllers());
            c.RegisterInstance<ICrashInInteropController>(new HostCrashControllers());
            c.RegisterType<IDotNetAppUtils, HostDotNetAppUtils>();
            c.RegisterInstance<IAssetClient>(new AssetClient(new AssetConfig(cloud.ToString()), new HttpClient(), false));
            return host;
        }

        public T Get<T>() => Dependency.DependencyContainer.Resolve<T>();

        // 014 resolves plug-ins on a worker thread while the running host stays up: wait (up to 30 s) until it has added them.
        public void WaitForModules(Action load)
        {
            using (var added = new ManualResetEventSlim())
            {
                EventHandler<ModulesAddedEventArgs> handler = (s, e) => added.Set();
                var provider = Get<IThreadSafeFeatureProvider>();
                provider.ModulesAdded += handler;
                load();
                added.Wait(TimeSpan.FromSeconds(30));
                provider.ModulesAdded -= handler;
            }
        }

        // The outputs the native host has built in, as it reports them to the output manager.
        public static readonly (string Id, string Title, DocumentShareType Types)[] BuiltInOutputs =
        {
            (OutputIds.EmailId, "Email", DocumentShareType.ImageAndVideoShareType | DocumentShareType.AnimatedImageShareType),
            (OutputIds.FtpId, "FTP", DocumentShareType.ImageAndVideoShareType | DocumentShareType.AnimatedImageShareType),
            (OutputIds.ProgramId, "Program", DocumentShareType.ImageAndVideoShareType | DocumentShareType.AnimatedImageShareType),
            (OutputIds.ClipboardId, "Clipboard", DocumentShareType.ImageShareType),
            (OutputIds.FileId, "File", DocumentShareType.ImageAndVideoShareType | DocumentShareType.AnimatedImageShareType),
            (OutputIds.PrintId, "Printer", DocumentShareType.ImageShareType),
        };
    }

    internal static partial class Program
    {
        private static string Arg(string[] args, int i) => args.Length > i ? args[i] : string.Empty;

        // registry get <item> | registry set <item> <value> | registry keyexists <RegistryKeyPath> <RegistryKeyRoot>
        private static int RegistryCommand(string[] args)
        {
            var registry = CommonHost.Start().Get<IRegistryConfig>();
            var item = Arg(args, 2);
            switch (Arg(args, 1))
            {
                case "keyexists":
                    var exists = registry.KeyExists((RegistryKeyPath)Enum.Parse(typeof(RegistryKeyPath), item), (RegistryKeyRoot)Enum.Parse(typeof(RegistryKeyRoot), Arg(args, 3)));
                    Console.WriteLine(exists);
                    return exists ? 0 : 1;
                case "get":
                    if (Enum.TryParse(item, out BoolItem b)) Console.WriteLine(registry.GetValue(b));
                    else if (Enum.TryParse(item, out IntItem n)) Console.WriteLine(registry.GetValue(n));
                    else Console.WriteLine(registry.GetValue((StringItem)Enum.Parse(typeof(StringItem), item)));
                    return 0;
                case "set":
                    if (Enum.TryParse(item, out BoolItem sb)) registry.SetValue(sb, bool.Parse(Arg(args, 3)));
                    else if (Enum.TryParse(item, out IntItem sn)) registry.SetValue(sn, int.Parse(Arg(args, 3), CultureInfo.InvariantCulture));
                    else registry.SetValue((StringItem)Enum.Parse(typeof(StringItem), item), Arg(args, 3));
                    return 0;
            }
            Console.Error.WriteLine("usage: Host registry get <item> | set <item> <value> | keyexists <path> <root>");
            return 2;
        }

        // output-install <package> [showUI] | output-load <pluginId> | output-pending | output-defaults
        // | output-uninstall <pluginId> [showUI] | output-uninstall-all | output-permissions-error
        private static int OutputInstallerCommand(string[] args)
        {
            var host = CommonHost.Start();
            var installer = host.Get<IOutputInstallerInterop>();
            var showUI = args.Length > 2 && bool.Parse(args[2]);
            switch (args[0].ToLowerInvariant())
            {
                case "output-install": installer.InstallOutput(Arg(args, 1), showUI); break;
                case "output-load": host.WaitForModules(() => installer.LoadInstalledOutput(Arg(args, 1))); break;
                case "output-pending": installer.DoPendingOutputOperations(); break;
                case "output-defaults": installer.InstallDefaultOutputs(); break;
                case "output-uninstall":
                    var done = installer.UninstallOutput(Arg(args, 1), showUI);
                    Console.WriteLine(done ? "uninstalled" : "not uninstalled");
                    return done ? 0 : 1;
                case "output-uninstall-all": installer.UninstallOutputs(); break;
                default: installer.ShowInstallPermissionsError(); break;
            }
            return 0;
        }

        // outputs [pluginId] [shareType]: loads the built-in and installed outputs, then asks about one id.
        private static int OutputsCommand(string[] args)
        {
            var manager = CommonHost.Start().Get<IOutputManagerInterop>();
            foreach (var output in CommonHost.BuiltInOutputs)
            {
                manager.LoadBuiltInOutput(output.Id, output.Title, output.Title, IntPtr.Zero, output.Types);
            }
            // The host calls LoadInstalledOutputs (async void) and stays up; the stand-in waits for the same load before it asks.
            ((OutputManager)manager).LoadInstalledOutputsAsync().Wait();
            Console.WriteLine("CanEditOutputs " + manager.CanEditOutputs());
            if (args.Length > 1)
            {
                var type = args.Length > 2 ? (DocumentShareType)Enum.Parse(typeof(DocumentShareType), args[2]) : DocumentShareType.ImageShareType;
                Console.WriteLine($"IsValidPluginId {manager.IsValidPluginId(args[1])}");
                Console.WriteLine($"OutputSupportsShareType {type} {manager.OutputSupportsShareType(args[1], type)}");
            }
            return 0;
        }

        // sharing-state [shareType] [finishPresetVisible]
        private static int SharingStateCommand(string[] args)
        {
            var state = CommonHost.Start().Get<ISharingStateInterop>();
            if (args.Length > 1) state.CurrentDocumentShareType = (DocumentShareType)Enum.Parse(typeof(DocumentShareType), args[1]);
            if (args.Length > 2) state.FinishPresetVisible = bool.Parse(args[2]);
            Console.WriteLine($"{state.CurrentDocumentShareType} FinishPresetVisible {state.FinishPresetVisible} OutputInProgress {state.OutputInProgress}");
            return 0;
        }

        // signin-context signedin | trialwelcome <isRegistered> | firstrun <isRegistered>
        private static int SignInContextCommand(string[] args)
        {
            var host = CommonHost.Start();
            var identity = host.Get<IIdentitySignInContextInterop>();
            switch (Arg(args, 1))
            {
                case "signedin":
                    host.Get<ISignInContextInterop>().OnSignedIn();
                    identity.OnSignedIn();
                    break;
                case "trialwelcome": identity.OnTrialWelcomeComplete(bool.Parse(Arg(args, 2))); break;
                case "firstrun": identity.OnFirstRun(bool.Parse(Arg(args, 2))); break;
            }
            Console.WriteLine("IsSurveyInProgress " + identity.IsSurveyInProgress());
            return 0;
        }

        // dynres-download: downloads the strings as the host does at start and waits (up to 30 s) for the local copy;
        // dynres-get <resourceId>: looks one up in the local copy, as the next start does.
        internal static int DynamicResourcesCommand(string[] args)
        {
            var host = CommonHost.Start();
            var resources = host.Get<IDynamicResourcesWrapper>();
            if (args[0] == "dynres-get")
            {
                Console.WriteLine(resources.GetResource(Arg(args, 1), "(none)"));
                return 0;
            }
            var repository = host.Get<global::DynamicResources.IResourceRepository>();
            var before = repository.ReadResources()?.Timestamp;
            resources.DownloadResources();
            for (var i = 0; i < 300 && repository.ReadResources()?.Timestamp == before; i++)
            {
                Thread.Sleep(100);
            }
            var after = repository.ReadResources()?.Timestamp;
            Console.WriteLine(after == before ? "no new resources" : "resources of " + after);
            return after == before ? 1 : 0;
        }

        private static int ShareHistoryCommand(string[] args)
        {
            CommonHost.Start().Get<IShareHistoryInterop>().Refresh();
            return 0;
        }

        // featureswitch <SwitchedFeature> [on|off]
        private static int FeatureSwitchCommand(string[] args)
        {
            CommonHost.Start();
            var switches = Dependency.DependencyContainer.Resolve<IFeatureSwitch>();
            var feature = (SwitchedFeature)Enum.Parse(typeof(SwitchedFeature), Arg(args, 1));
            if (args.Length > 2) switches.SetFeatureSwitchEnabled(feature, args[2] == "on");
            Console.WriteLine($"{feature} {switches.IsFeatureEnabled(feature)}");
            return 0;
        }

        private static int WindowUtilCommand(string[] args)
        {
            var windows = CommonHost.Start().Get<IWindowUtil>();
            Console.WriteLine($"AreWindowsOpen {windows.AreWindowsOpen()} IsModalWindowActive {windows.IsModalWindowActive()}");
            return 0;
        }
    
        // ui <toaster|about|messagebox|offline-deactivation|screencast-info|video-from-images|colors>: the host's calls into
        // the common library's windows after setting up the application as the host does at start (WPF: Windows only).
        private static int UiCommand(string[] args)
        {
            var thread = new Thread(() => Ui(args));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return 0;
        }

        private static void Ui(string[] args)
        {
            var host = CommonHost.Start();
            CrashReporter.Initialize(IntPtr.Zero);
            var app = host.Get<IDotNetAppUtils>();
            app.EnsureApplication();
            app.SetUICulture(CultureInfo.CurrentUICulture.Name);
            app.LoadThemes(0);
            app.InitializeColorPicker(ColorPickerMode.Classic);
            host.Get<IParentWindowWrapperInterop>().SetRootHandle(IntPtr.Zero);
            switch (Arg(args, 1))
            {
                case "toaster": host.Get<IToasterInterop>().ShowToaster("Host", "Output complete", SystemIcons.Application.Handle, "http://127.0.0.1/"); break;
                case "about": host.Get<IAboutDialog>().ShowAboutDialog(IntPtr.Zero); break;
                case "messagebox": host.Get<IMessageBoxFactoryInterop>().ShowOkMessageBox("Message from the host", "Host", CustomMessageBoxIconType.Information); break;
                case "offline-deactivation": Console.WriteLine(host.Get<IOfflineActivation>().ShowOfflineDeactivationDialog()); break;
                case "screencast-info":
                    var dialog = new ScreencastInfoDialog();
                    dialog.Closed += (s, e) => Console.WriteLine("host: screencast info closed");
                    dialog.ShowDialog();
                    break;
                case "video-from-images":
                    var vfi = host.Get<IVideoFromImagesInterop>();
                    vfi.OnCurrentStateChanged(VideoFromImagesStates.On);
                    vfi.OnCurrentImageChanged(VideoFromImagesPosition.Middle);
                    break;
                case "colors": app.ReloadColorPickerMyColors(); break;
            }
            CrashReporter.Cleanup();
        }
    }
}
