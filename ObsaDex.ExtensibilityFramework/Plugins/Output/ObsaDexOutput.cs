using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>An output module of a plug-in: what the host lists, shows and calls to share a capture.</summary>
    public abstract class ObsaDexOutput : IFeatureModule
    {
        private readonly ObsaDexPlugin _plugin;

        protected ObsaDexOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
        {
            _plugin = plugin;
            ContextProvider = appContextProvider;
            Id = moduleId;
        }

        public string Id { get; }

        public string PluginId => _plugin.PluginId;

        public string Name => _plugin.Name;

        public string Description => _plugin.Description;

        public Version Version => _plugin.GetType().Assembly.GetName().Version;

        public virtual bool CanCancel => false;

        public virtual bool CanReportProgress => false;

        public virtual bool CanShowOptions => false;

        public virtual bool CanOutputMultiple => false;

        public virtual bool HasMenu => false;

        public virtual OutputThreadingMode ThreadingMode => OutputThreadingMode.Foreground;

        public abstract IEnumerable<FileFormat> SupportedFileFormats { get; }

        public bool SupportsImages => SupportedFileFormats?.Any(x => x.IsOfType(FileFormatType.Image) && x != FileFormat.Gif) == true;

        public bool SupportsAnimatedGifs => SupportedFileFormats?.Contains(FileFormat.Gif) == true;

        public bool SupportsVideos => SupportedFileFormats?.Any(x => x.IsOfType(FileFormatType.Video)) == true;

        protected IAppContextProvider ContextProvider { get; }

        protected IPluginContext PluginContext => ContextProvider.Get<IPluginContext>();

        protected string SettingsDirectory => PluginContext.GetPreferencesDirectory(PluginId, Id);

        protected IEnumerable<OutputResultInfo> CancelledResult => new[] { new OutputResultInfo { Result = OutputResult.Cancelled } };

        public virtual void ShowOptions()
        {
        }

        public virtual List<IOutputMenuItem> GetMenu()
        {
            return null;
        }

        public virtual Task<bool> TryPrepareOutputAsync(string documentName)
        {
            return Task.FromResult(true);
        }

        public IEnumerable<OutputResultInfo> TryOutput(List<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            try
            {
                return Output(files, listener, cancelToken).ToList();
            }
            catch (OperationCanceledException)
            {
                return CancelledResult;
            }
            catch (Exception e)
            {
                return FailedResult(e.Message);
            }
        }

        public Task<IEnumerable<OutputResultInfo>> TryOutputAsync(List<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            return Task.Run(() => TryOutput(files, listener, cancelToken));
        }

        protected abstract IEnumerable<OutputResultInfo> Output(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken);

        protected IEnumerable<OutputResultInfo> FailedResult(string message)
        {
            return new[] { new OutputResultInfo { Result = OutputResult.Failed, Message = message } };
        }
    }
}
