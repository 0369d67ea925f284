using SnagitCommonDotNet.Registry;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Threading;

namespace SnagitCommonDotNet.Utilities
{
    public abstract class DotNetAppUtils : IDotNetAppUtils
    {
        private readonly IRegistryConfig _registry;

        /// <summary>
        /// An override lets you ask for a specific subclass of Application which you may want to access later.
        /// </summary>
        protected abstract Application CreateApplication();

        protected DotNetAppUtils(IRegistryConfig registry)
        {
            _registry = registry;
        }

        // Idempotent
        // This must be called prior to doing anything with wpf/WindowsFormIntegration
        // This must be called prior to invoking any wpf -- such as using the snagit common
        // controls in a winforms wpf wrapper.
        public void EnsureApplication()
        {
            // This one should get set in App.Config. It is required for the TLS 1.2 migration and 
            // ensures that TLS 1.2 is the default for every http request on every platform.
            AppContext.SetSwitch("Switch.System.Net.DontEnableSchUseStrongCrypto", false);
            AppContext.SetSwitch("Switch.System.Net.DontEnableSystemDefaultTlsVersions", false);
            // TLS 1.2 is not the default [only] version on Windows 7
            // We need to tell .NET to use TLS 1.2 for everything on Windows 7
            if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
                {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            Application app = CreateApplication();
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown; // Let the native code manage app shutdown

            app.Exit += OnAppExit;   // So we can safely manage our shutdown
            if (_registry.GetValue(BoolItem.ForceSoftwareRendering))
            {
                RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
            }
            FontUtils.SetDefaultApplicationFont();
        }

        void OnAppExit(object sender, ExitEventArgs e)
        {
            Application application = (Application)sender;
            application.Exit -= OnAppExit; //So it won't be called twice
            application.Shutdown();
        }

        public void LoadThemes(int themeNum)
        {
            var appSwitcher = WPFCommonControls.Themes.ApplicationThemeSwitcher.Instance;
            appSwitcher.IsWPFEmbedded = true;
            appSwitcher.Load(new Uri("/SnagitCommonDotNet;component/Resources/Themes/Themes.xaml", UriKind.Relative));
            appSwitcher.CurrentTheme = appSwitcher.AvailableThemes[themeNum]; 
        }

        // UI Thread calls to get My Colors from DeserializeFromFile() and serialize my colors to file when modified in this process.
        public void InitializeColorPicker(ColorPickerMode defaultMode)
        {
            WPFCommonControls.ColorPicker.SetDefaultMode((WPFCommonControls.ColorPicker.PickerMode)defaultMode);
            WPFCommonControls.ColorPicker.MyColorsSwatchesChanged += SerializeColorPickerMyColorsAndNotify;
            ReloadColorPickerMyColors();
        }

        // IPC reload from DeserializeFromFile() and notifies color picker to set my colors if myColors has changed.
        public void ReloadColorPickerMyColors()
        {
            MyColors myColors = MyColorSerialization.Instance.DeserializeFromFile();
            if (myColors.Colors.SequenceEqual(WPFCommonControls.ColorPicker.MyColorsSwatches)) return;

            Application.Current.Dispatcher.Invoke(() =>
            {
                WPFCommonControls.ColorPicker.SetMyColors(myColors.Colors);
            });
        }

        // MyColorsSwatchesChanged event handler.
        private static void SerializeColorPickerMyColorsAndNotify(object sender, EventArgs eventArgs)
        {
            var myColors = new MyColors { Colors = WPFCommonControls.ColorPicker.MyColorsSwatches.ToList() };
            MyColorSerialization.Instance.SerializeToFile(myColors);

            var ipcNotifyController = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IIPCNotifyController>();
            ipcNotifyController.SendIPCNotify(IPCNotifyProcess.processSnagItCapture, IPCNotifyWhich.ipcColorPickerReloadMyColors, string.Empty);
            ipcNotifyController.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcColorPickerReloadMyColors, string.Empty);
        }


        //Unlike the clipboard or drag/drop testing, we can't mock 
        //Thread.CurrentThread.CurrentUICulture because it's static and I don't know a way around it,
        //thus we can't unit test this for sure. Unit tests have been created for conditions which
        //throw exceptions and continue, but calling this method should still be tested by hand.
        //
        // Although this is a SnagIt Common .NET method and does not rely on anything 
        // SnagIt specific we will leave it here for now. The purpose of this method
        // is to set the UI Culture for SnagItRunner and the editor.
        public void SetUICulture(string languageCode)
        {
            try
            {
                var cultureInfo = new CultureInfo(languageCode);
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
                CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            }
            catch (CultureNotFoundException)
            {
                var cultureInfo = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
                CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            }
        }
    }
}
