/*
 * Wraps one output destination as a bindable view model. It is built in one of three ways: as the
 * shared None placeholder, as a built-in output described by id, title, description, icon handle
 * and share types, or from a plugin output object whose properties are copied once. Most values
 * are fixed after construction. Only the pending-uninstall flag, the latest available version and
 * the update state raise change notifications through SetProperty. The menu is fetched from the
 * plugin on every read, and the three commands are assigned from outside after construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;
using SnagitCommonDotNet.Outputs.Updater;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.Outputs.Utilities;

namespace SnagitCommonDotNet.Outputs
{
    public class OutputViewModel : ViewModelBase, IOutputUpdateInfo
    {
        /// <summary>
        /// Shared placeholder whose OutputId and PluginId are both "0"; it has no plugin object, no
        /// icon and no Options.
        /// </summary>
        public static readonly OutputViewModel None = new OutputViewModel();
        /// <summary>
        /// Only the plugin constructor sets this; it stays null for None and for built-in outputs,
        /// and Menu reads it.
        /// </summary>
        private readonly ObsaDexOutput _output;

        private bool _isPendingUninstall;
        private Version _latestAvailableVersion;
        private UpdateState _currentUpdateState;

        private OutputViewModel()
        {
            OutputId = PluginId = "0";
            Title = Resources.OutputNoneTitle;
            ShareTypes = DocumentShareType.ImageAndVideoShareType;
        }
        public OutputViewModel(string id, string title, string description, IntPtr iconHandle,
            DocumentShareType shareTypes)
        {
            IsBuiltIn = true;
            // Built-in outputs use one id for both OutputId and PluginId, and that id also selects
            // the options view model below.
            OutputId = PluginId = id;
            Title = title;
            Description = description;
            ShareTypes = shareTypes;

            // A zero handle leaves IconBitmap null instead of passing an empty handle to the
            // bitmap conversion.
            if (iconHandle != IntPtr.Zero)
            {
                IconBitmap = Imaging.CreateBitmapSourceFromHIcon(iconHandle, System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }

            // Clipboard, email and program outputs get their own options view models; any other id
            // falls back to the base OutputOptionsViewModel.
            switch (id)
            {
                case OutputIds.ClipboardId:
                    Options = new ClipboardOptionsViewModel();
                    break;
                case OutputIds.EmailId:
                    Options = new EmailOptionsViewModel();
                    break;
                case OutputIds.ProgramId:
                    Options = new ProgramOutputOptionsViewModel();
                    break;
                default:
                    Options = new OutputOptionsViewModel();
                    break;
            }
        }

        public OutputViewModel(ObsaDexOutput output)
        {
            _output = output;
            Description = output.Description;
            OutputId = output.Id;
            PluginId = output.PluginId;
            Title = output.Name;
            HasOptions = output.CanShowOptions;
            CurrentVersion = output.Version;

            // The icon comes from the container-resolved IGalsaNex instead of being read from the
            // plugin object.
            IGalsaNex outputUtils = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IGalsaNex>();
            IconBitmap = outputUtils.GetIconForOutput(output);
            HasMenu = output.HasMenu;
            // ShareTypes starts at its default value and gains one flag per supported media kind;
            // for example, a plugin supporting videos and images ends with VideoShareType |
            // ImageShareType and no animated-image flag.
            if (output.SupportsVideos)
            {
                ShareTypes = ShareTypes | DocumentShareType.VideoShareType;
            }

            if (output.SupportsAnimatedGifs)
            {
                ShareTypes = ShareTypes | DocumentShareType.AnimatedImageShareType;
            }

            if (output.SupportsImages)
            {
                ShareTypes = ShareTypes | DocumentShareType.ImageShareType;
            }
        }


        public bool IsBuiltIn { get; }
        public BitmapSource IconBitmap { get; }
        public bool HasMenu { get; }
        public bool HasOptions { get; }
        public string Title { get; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string Description { get; }
        public string OutputId { get; }
        public string PluginId { get; }
        public DocumentShareType ShareTypes { get; }

        public OutputOptionsViewModel Options { get; }

        public bool IsPendingUninstall
        {
            get => _isPendingUninstall;
            set => SetProperty(ref _isPendingUninstall, value);
        }

        public Version CurrentVersion { get; }

        public Version LatestAvailableVersion
        {
            get => _latestAvailableVersion;
            set => SetProperty(ref _latestAvailableVersion, value);
        }

        public UpdateState CurrentUpdateState
        {
            get => _currentUpdateState;
            set => SetProperty(ref _currentUpdateState, value);
        }

        public IEnumerable<IOutputMenuItem> Menu
        {
            get
            {
                // Any exception from the plugin, including the one raised when _output is null for
                // None or built-in outputs, yields an empty list, so bindings always get a
                // sequence.
                try
                {
                    return _output.GetMenu();
                }
                catch
                {
                    return new List<IOutputMenuItem>();
                }
            }
        }

        public ICommand ShowOptionsCommand { set; get; }
        public ICommand UninstallOutputCommand { set; get; }
        public ICommand UpdateOutputCommand { set; get; }
    }
}
