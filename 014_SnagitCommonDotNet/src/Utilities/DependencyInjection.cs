/*
 * Builds the application's global dependency container and fills it with shared services.
 * Initialize installs a SnagitDependencyContainerAdapter as Dependency.DependencyContainer, the
 * container that code such as MyColorSerialization and the redirect markup extensions resolves
 * from, then runs RegisterCommon on it. Most services follow one pattern: the concrete class is
 * registered with a ContainerControlledLifetimeManager, and its interfaces are then mapped to that
 * class. Under Unity's mapping rules, the class and every interface mapped to it therefore resolve
 * to one shared instance. Mappings with no lifetime, whose target has no singleton registration,
 * give a new object on each resolve.
 */
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNet.VideoFromImages;
using SystemInterface.IO;
using SystemWrapper.IO;
using ObsaDex.ExtensibilityFramework.Plugins;
using System;
using System.IO;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using ObsaDex.DependencyInjection;
using Unity.Injection;
using Unity.Lifetime;

namespace SnagitCommonDotNet.Utilities
{
    public static class DependencyInjection
    {
        /// <summary>
        /// Must run before any Dependency.DependencyContainer.Resolve call that relies on these
        /// services. Calling it again swaps in a new adapter, so earlier singletons are no longer
        /// reached through the global container.
        /// </summary>
        public static void Initialize()
        {
            Dependency.DependencyContainer = new SnagitDependencyContainerAdapter();
            RegisterCommon(Dependency.DependencyContainer);
        }

        public static void RegisterCommon(IDependencyContainer container)
        {
            container.RegisterType<ICultureRetriever, CultureRetriever>();
            container.RegisterType<ProgramOutputManager, ProgramOutputManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IAboutDialog, AboutDialogViewModel>(new ContainerControlledLifetimeManager());
            // Resolving SupportedLanguageProvider or ISupportedLanguageProvider yields the same
            // provider, built on first request and kept for the container's life.
            container.RegisterType<SupportedLanguageProvider>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISupportedLanguageProvider, SupportedLanguageProvider>();
            container.RegisterType<GalsaNex>(new ContainerControlledLifetimeManager());
            container.RegisterType<IGalsaNex, GalsaNex>();
            container.RegisterType<TaskbarManagerWrapper>(new ContainerControlledLifetimeManager());
            container.RegisterType<ITaskbarManager, TaskbarManagerWrapper>();
            // OutputManager backs both IOutputManager and IOutputManagerInterop, and both reach
            // the one singleton, so state changed through one interface is seen through the other.
            container.RegisterType<OutputManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IOutputManager, OutputManager>();
            container.RegisterType<IOutputManagerInterop, OutputManager>();
            // The lifetime sits on the interface mapping here, so IFeatureResolver is one shared
            // instance, while resolving the FeatureResolver class directly is not covered by this
            // registration.
            container.RegisterType<IFeatureResolver, FeatureResolver>(new ContainerControlledLifetimeManager());
            // No lifetime here or on the targets, so each resolve builds a new updater or
            // downloader.
            container.RegisterType<IOutputUpdater, OutputUpdater>();
            container.RegisterType<IOutputDownloader, OutputDownloader>();
            container.RegisterType<Outputter>(new ContainerControlledLifetimeManager());
            container.RegisterType<IOutputter, Outputter>();
            container.RegisterType<IOutputterInterop, Outputter>();
            container.RegisterType<ParentWindowWrapper>(new ContainerControlledLifetimeManager());
            container.RegisterType<IParentWindowWrapper, ParentWindowWrapper>();
            container.RegisterType<IParentWindowWrapperInterop, ParentWindowWrapper>();
            container.RegisterType<CyroTro.IServerEnvironmentManager, CyroTro.ServerEnvironmentManager>();
            container.RegisterType<PluginContext>(new ContainerControlledLifetimeManager());
            container.RegisterType<IPluginContext, PluginContext>();
            container.RegisterType<SignInContext>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISignInContext<OAuthAuthenticationInfo>, SignInContext>();
            container.RegisterType<ISignInContextInterop, SignInContext>();
            container.RegisterType<IdentitySignInContext>(new ContainerControlledLifetimeManager());
            container.RegisterType<IIdentitySignInContextInterop, IdentitySignInContext>();
            container.RegisterType<OutputInstaller>(new ContainerControlledLifetimeManager());
            container.RegisterType<IOutputInstaller, OutputInstaller>();
            container.RegisterType<IOutputInstallerInterop, OutputInstaller>();
            container.RegisterType<SharingStateViewModel>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISharingStateInterop, SharingStateViewModel>();
            // RegisterInstance keeps this RegistryConfigImpl, which is built now during
            // registration rather than on first resolve, and returns it on every resolve.
            container.RegisterInstance<Registry.IRegistryConfig>(new Registry.RegistryConfigImpl());
            container.RegisterType<FeatureSwitch.IFeatureSwitch, FeatureSwitch.FeatureSwitchManager>();
            container.RegisterType<DotNetToaster>(new ContainerControlledLifetimeManager());
            container.RegisterType<IToaster, DotNetToaster>();
            container.RegisterType<IToasterInterop, DotNetToaster>();
            container.RegisterType<DotNetShareHistory>(new ContainerControlledLifetimeManager());
            container.RegisterType<IShareHistory, DotNetShareHistory>();
            container.RegisterType<IShareHistoryInterop, DotNetShareHistory>();
            container.RegisterType<PowerOptions>(new ContainerControlledLifetimeManager());
            container.RegisterType<IPowerOptions, PowerOptions>();
            container.RegisterType<Wrappers.IDirectory, SafeDirectory>();
            container.RegisterType<ISnagitPaths, SnagitPaths>(new ContainerControlledLifetimeManager());
            container.RegisterType<IThreadSafeFeatureProvider, ThreadSafeFeatureProvider>(new ContainerControlledLifetimeManager());
            container.RegisterType<IOutputIdProvider, OutputIdProvider>();
            container.RegisterType<IFileAccessor, FileAccessor>();
            container.RegisterType<IFontUtils, FontUtils>();
            container.RegisterType<IWindowUtil, WindowUtil>();
            container.RegisterType<IEnvironment, EnvironmentWrapper>();
            // This FileWrap singleton is also what the dynamic resource repository receives for
            // its IFile constructor argument.
            container.RegisterType<IFile, FileWrap>(new ContainerControlledLifetimeManager());
            RegisterDynamicResources(container);
            container.RegisterType<MessageBoxFactory>(new ContainerControlledLifetimeManager());
            container.RegisterType<IMessageBoxFactory, MessageBoxFactory>();
            container.RegisterType<IMessageBoxFactoryInterop, MessageBoxFactory>();
            container.RegisterType<VideoFromImagesViewModel>(new ContainerControlledLifetimeManager());
            container.RegisterType<IVideoFromImagesInterop, VideoFromImagesViewModel>();
            // Open generic registration: each closed type, such as ISerializer<A> or
            // ISerializer<B>, gets its own SerializerWrapper singleton rather than one shared
            // across T.
            container.RegisterType(typeof(ISerializer<>), typeof(SerializerWrapper<>), new ContainerControlledLifetimeManager());
            container.RegisterType(typeof(ISettingsSerializer<>), typeof(SettingsSerializer<>), new ContainerControlledLifetimeManager());
            container.RegisterType<IOfflineActivation, OfflineActivation>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICommonMessageLogger, CommonMessageLogger>();
            container.RegisterType<SurveyPersistence>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISurveyPersistence, SurveyPersistence>();
            container.RegisterType<LocalSettings>(new ContainerControlledLifetimeManager());
            container.RegisterType<ILocalSettings, LocalSettings>();
            container.RegisterType<UserAnalytics>(new ContainerControlledLifetimeManager());
            container.RegisterType<IUserAnalytics, UserAnalytics>();
            container.RegisterType<WebApi>(new ContainerControlledLifetimeManager());
            container.RegisterType<IWebApi, WebApi>();
            container.RegisterType<SurveyLoader>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISurveyLoader, SurveyLoader>();
            container.RegisterType<SurveyWindowVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISurveyWindowVm, SurveyWindowVm>();
        }

        private static void RegisterDynamicResources(IDependencyContainer container)
        {
            string path = @"DynamicResources.json";
            // Gives LocalApplicationData\ObsaDex\Snagit\21\DynamicResources.json; the 21 folder is
            // a literal here and is not taken from the version constant used below.
            string DynamicResourcesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"ObsaDex\Snagit\21", path);

            // InjectionConstructor picks the constructor taking an IFile and a string.
            // typeof(IFile) is resolved from the container, the path is passed as a value, and the
            // repository is one shared instance.
            container.RegisterType<global::DynamicResources.IResourceRepository, global::DynamicResources.JsonResourceRepository>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(typeof(IFile), DynamicResourcesPath));

            // No lifetime, so the downloader gets a fresh IAssetClient when it is first built.
            container.RegisterType<IAssetClient, AssetClientWrapper>();
            // "snagit_win" and the current version are passed as values, while the repository and
            // asset client are resolved by type, so the downloader shares the same repository
            // singleton that IResourceRepository resolves to.
            container.RegisterType<global::DynamicResources.IResourceDownloader, global::DynamicResources.AssetServiceResourceDownloader>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor("snagit_win", SnagitVersionConstants.CurrVersionAsVersion, typeof(global::DynamicResources.IResourceRepository), typeof(IAssetClient)));

            container.RegisterType<IDynamicResourcesWrapper, DynamicResourcesWrapper>(new ContainerControlledLifetimeManager());
        }
    }
}
