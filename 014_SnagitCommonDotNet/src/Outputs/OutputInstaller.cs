/*
 * Installs, loads and removes output plugins packaged as .tscplugin zip archives. Install requests
 * are queued under a lock and processed one at a time by a background worker thread. Each package
 * is unzipped into a temp folder, its metadata and signature are checked, and it is then either
 * moved straight into the output install directory or staged under PendingInstall when that
 * plugin's folder already exists. Staged installs and uninstalls are flagged with marker files and
 * are finished later by DoPendingOutputOperations. Dialogs are optional for each request and are
 * shown on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Unity.Interception.Utilities;
using SnagitCommonDotNet.Outputs.Dialogs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.DependencyInjection.Attributes;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Outputs
{
    [Dependency(typeof(IOutputInstaller))]
    [Dependency(typeof(IOutputInstallerInterop))]
    internal class OutputInstaller : IOutputInstaller, IOutputInstallerInterop
    {
        /// <summary>
        /// Holds one queued install request. ShowUI is settable so that PromptToRestartSnagit can
        /// silence the requests still waiting in the queue.
        /// </summary>
        private class OutputInstallParameters
        {
            public OutputInstallParameters(string filePath, bool overwriteExisting, bool showUI)
            {
                FilePath = filePath;
                OverwriteExisting = overwriteExisting;
                ShowUI = showUI;
            }

            public string FilePath { get; }
            public bool OverwriteExisting { get; }
            public bool ShowUI { get; set; }
        }

        /// <summary>
        /// Empty marker files placed in a plugin folder. pending.delete flags an installed folder
        /// for removal, and pending.install flags a staged folder to be moved into place.
        /// </summary>
        private const string PendingDeleteMarker = "pending.delete";
        private const string PendingInstallMarker = "pending.install";
        public const string PackageExtension = ".tscplugin";

        public const string PendingInstallDirectoryName = "PendingInstall";

        /// <summary>
        /// Staging root at OutputInstallDirectory\PendingInstall; each staged plugin gets a
        /// subfolder named after its plugin id.
        /// </summary>
        private readonly string _pendingInstallDirectory;

        private readonly IOutputController _controller;
        private readonly IFeatureResolver _resolver;
        private readonly IThreadSafeFeatureProvider _featureProvider;
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private readonly IDirectory _directory;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IRegistryConfig _registry;

        /// <summary>
        /// Guards both _queuedOutputs and _installationThread, so enqueuing and the worker's
        /// empty-queue check cannot interleave.
        /// </summary>
        private readonly object _queueLock = new object();
        private readonly Queue<OutputInstallParameters> _queuedOutputs = new Queue<OutputInstallParameters>();

        /// <summary>
        /// The worker draining the queue; null or not alive means no worker is running.
        /// </summary>
        private Thread _installationThread;

        /// <summary>
        /// Raised on the worker thread each time DoOutputInstallation returns for a queued request,
        /// including when it gave up early.
        /// </summary>
        public event EventHandler InstallationComplete;

        public OutputInstaller
            (
            IOutputController controller,
            IFeatureResolver resolver,
            IThreadSafeFeatureProvider featureProvider,
            IParentWindowWrapper parentWindowWrapper,
            IDirectory directory,
            ISnagitPaths snagitPaths,
            IMessageBoxFactory messageBoxFactory,
            IRegistryConfig registryConfig
            )
        {
            _controller = controller;
            _resolver = resolver;
            _featureProvider = featureProvider;
            _parentWindowWrapper = parentWindowWrapper;
            _directory = directory;
            _snagitPaths = snagitPaths;
            _messageBoxFactory = messageBoxFactory;
            _registry = registryConfig;
            _pendingInstallDirectory = Path.Combine(_snagitPaths.OutputInstallDirectory, PendingInstallDirectoryName);
        }

        /// <summary>
        /// The extension check ignores case, so "Foo.TSCPLUGIN" is queued. User installs never
        /// force an overwrite, so a plugin that is already installed is staged for the next run.
        /// Any other extension is only reported, as an old plugin, when showUI is set.
        /// </summary>
        public void InstallOutput(string packageFilePath, bool showUI)
        {
            if (string.Equals(Path.GetExtension(packageFilePath), PackageExtension, StringComparison.OrdinalIgnoreCase))
            {
                QueueOutputInstallation(packageFilePath, false, showUI);
            }
            else if (showUI)
            {
                _messageBoxFactory.ShowMessageBox(MessageBoxType.OldPlugin, false);
            }
        }

        /// <summary>
        /// A new worker is started only when none is alive. If the worker has just nulled the field
        /// after finding the queue empty, this call starts a fresh thread, so no request is left
        /// waiting without a worker.
        /// </summary>
        private void QueueOutputInstallation(string packageFilePath, bool forceInstallOverExisting, bool showUI)
        {
            lock (_queueLock)
            {
                _queuedOutputs.Enqueue(new OutputInstallParameters(packageFilePath, forceInstallOverExisting, showUI));

                if (_installationThread == null || !_installationThread.IsAlive)
                {
                    _installationThread = new Thread(InstallQueuedOutputs);
                    _installationThread.Start();
                }
            }
        }

        /// <summary>
        /// Takes one request per call and recurses after handling it, so requests are processed in
        /// FIFO order. The field is cleared only when it refers to the current thread, because
        /// PromptToRestartSnagit also calls this on the UI thread and must not drop the worker's
        /// reference.
        /// </summary>
        private void InstallQueuedOutputs()
        {
            OutputInstallParameters parameters = null;

            lock (_queueLock)
            {
                if (_queuedOutputs.Any())
                {
                    parameters = _queuedOutputs.Dequeue();
                }
                else if (_installationThread == Thread.CurrentThread)
                {
                    _installationThread = null;
                }
            }

            if (parameters != null)
            {
                DoOutputInstallation(parameters.FilePath, parameters.OverwriteExisting, parameters.ShowUI);

                InstallationComplete?.Invoke(this, EventArgs.Empty);

                InstallQueuedOutputs();
            }
        }

        /// <summary>
        /// Resolves the path, unzips the package, verifies the metadata and, with UI, the
        /// signature, and validates the plugin id. It then picks a target: folder missing installs
        /// now; folder present with force deletes it and installs now; folder present without force
        /// stages the package for the next run.
        /// </summary>
        private void DoOutputInstallation(string packageFilePath, bool forceInstallOverExisting, bool showUI)
        {
            if (!Path.IsPathRooted(packageFilePath))
            {
                // A relative path is resolved against the process's current directory before
                // extraction.
                packageFilePath = Path.GetFullPath(packageFilePath);
            }

            string unzippedPackage;
            if (!UnzipPackageIntoTemp(packageFilePath, out unzippedPackage))
                return;

            string pluginId;
            string outputInstallDir;
            try
            {
                PluginMetadataReader metadataReader = new PluginMetadataReader(unzippedPackage);
                metadataReader.VerifyPluginPackage();
                
                // The signature is checked only for interactive installs. Any response other than
                // OK on the PluginNotSigned prompt abandons the install.
                if (showUI && !_controller.VerifySignature(metadataReader.GetMainPluginDllPath()))
                {
                    string packageFileName = Path.GetFileName(packageFilePath);
                    ShowMessageResult result = null;
                    UtilityMethods.CallOnUIThread(() => result = _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.PluginNotSigned, packageFileName), true);

                    if (result.MessageBoxResponse != MessageBoxResponse.OK)
                        return;
                }

                pluginId = metadataReader.GetPluginId();
            }
            catch (InvalidPluginException)
            {
                _directory.DeleteIfExists(unzippedPackage);
                if (showUI)
                {
                    _messageBoxFactory.ShowMessageBox(MessageBoxType.InvalidPlugin, false);
                }
                return;
            }
            catch (IncompatiblePluginException ipe)
            {
                _directory.DeleteIfExists(unzippedPackage);
                if (showUI)
                {
                    _messageBoxFactory.ShowMessageBox(
                        ipe.PluginIsNewer ?
                        MessageBoxType.TooNewPlugin :
                        MessageBoxType.TooOldPlugin,
                    false);
                }
                return;
            }

            // The plugin id becomes a folder name under OutputInstallDirectory, so blank ids, ".",
            // ".." or ids containing separators are rejected as invalid plugins.
            if (!IsSingleDirectoryName(pluginId))
            {
                _directory.DeleteIfExists(unzippedPackage);
                if (showUI)
                {
                    _messageBoxFactory.ShowMessageBox(MessageBoxType.InvalidPlugin, false);
                }
                return;
            }

            outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            if (_directory.Exists(outputInstallDir))
            {
                if (forceInstallOverExisting)
                {
                    _directory.DeleteIfExists(outputInstallDir);
                    InstallOutputNow(unzippedPackage, pluginId, outputInstallDir, showUI);
                }
                else
                {
                    InstallOutputOnNextRun(unzippedPackage, pluginId, outputInstallDir, showUI);
                }
            }
            else
            {
                InstallOutputNow(unzippedPackage, pluginId, outputInstallDir, showUI);
            }
        }

        /// <summary>
        /// Replaces any earlier staged copy with the unzipped package and adds a pending.install
        /// marker. It then marks the current install with pending.delete, so the next pending run
        /// removes the old folder and moves the new one in. The steps are chained with &amp;&amp;,
        /// so the first failure skips the rest and, with UI, shows the permissions error.
        /// </summary>
        private void InstallOutputOnNextRun(string unzippedPackage, string pluginId, string oldOutputInstallDir, bool showUI)
        {
            string installDir = Path.Combine(_pendingInstallDirectory, pluginId);

            if (_directory.CreateDirectoryIfItDoesntExist(_pendingInstallDirectory) &&
                _directory.DeleteIfExists(installDir) &&
                _directory.Move(unzippedPackage, installDir))
            {
                File.Create(Path.Combine(installDir, PendingInstallMarker)).Close();
                UninstallOutputOnNextRun(oldOutputInstallDir);

                if (showUI)
                {
                    PromptToRestartSnagit(pluginId);
                }
            }
            else if (showUI)
            {
                ShowInstallPermissionsError();
            }
        }

        /// <summary>
        /// On the UI thread, shows the installed dialog for the currently loaded module with this
        /// id, which may be null. If the user accepts, the remaining queued requests lose their UI,
        /// the queue is drained on this thread, and a restart is attempted.
        /// </summary>
        private void PromptToRestartSnagit(string pluginId)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                var result = new OutputInstalledDialog(_featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => x.PluginId == pluginId), true).ShowDialog(_parentWindowWrapper.Handle);

                if (result == true)
                {
                    lock (_queueLock)
                    {
                        _queuedOutputs.ForEach(x => x.ShowUI = false);
                    }

                    InstallQueuedOutputs();

                    _controller.TryToRestartSnagit();
                }
            }, true);
        }

        /// <summary>
        /// Moves the package into place and starts asynchronous feature resolution. With UI,
        /// OnModulesAdded is subscribed before resolution starts so the dialog can appear when the
        /// modules load. NotifyOutputInstalled runs without waiting for resolution.
        /// </summary>
        private void InstallOutputNow(string unzippedPackage, string pluginId, string outputInstallDir, bool showUI)
        {
            if (_directory.Move(unzippedPackage, outputInstallDir))
            {
                if (showUI)
                {
                    _featureProvider.ModulesAdded += OnModulesAdded;
                }

                _resolver.ResolveFeaturesInDirectoryAsync(outputInstallDir);
                _controller.NotifyOutputInstalled(pluginId);
            }
            else if (showUI)
            {
                ShowInstallPermissionsError();
            }
        }

        /// <summary>
        /// Loads a plugin that is already in the install directory by its id; the id is not
        /// validated here.
        /// </summary>
        public void LoadInstalledOutput(string pluginId)
        {
            string outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            _resolver.ResolveFeaturesInDirectoryAsync(outputInstallDir);
        }

        /// <summary>
        /// Deletes run before installs. A folder flagged pending.delete is therefore gone before a
        /// staged replacement with the same name moves in. IO and permission errors end the pass
        /// quietly, and the markers remaining on disk are handled by a later call.
        /// </summary>
        public void DoPendingOutputOperations()
        {
            try
            {
                DoPendingDeleteOperations();
                DoPendingInstallOperations();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Runs once per registry flag. The flag is set after the loop even when individual
        /// packages fail, so failed defaults are not retried. A failed directory listing counts as
        /// no packages. Default packages are installed directly, with forced overwrite and no UI.
        /// </summary>
        public void InstallDefaultOutputs()
        {
            if (_registry.GetValue(BoolItem.DefaultOutputsInstalled))
            {
                return;
            }
            
            string[] packageFiles;

            try
            {
                packageFiles = _directory.GetFiles(_snagitPaths.DefaultOutputsDirectory, $"*{PackageExtension}", SearchOption.TopDirectoryOnly);
            }
            catch
            {
                packageFiles = new string[0];
            }

            foreach (string packageFile in packageFiles)
            {
                try
                {
                    DoOutputInstallation(packageFile, true, false);
                }
                catch
                {
                    // one failure shouldn't prevent installation of remaining default outputs
                }
            }

            _registry.SetValue(BoolItem.DefaultOutputsInstalled, true);
        }

        /// <summary>
        /// Removes the whole output install directory, including PendingInstall staging. The root
        /// directory is deleted as well when it has no other subdirectories.
        /// </summary>
        public void UninstallOutputs()
        {
            _directory.DeleteIfExists(_snagitPaths.OutputInstallDirectory);

            string outputInstallRootDir = _snagitPaths.OutputInstallRootDirectory;
            if (!_directory.GetDirectories(outputInstallRootDir).Any())
            {
                _directory.DeleteIfExists(outputInstallRootDir);
            }
        }

        /// <summary>
        /// A loaded plugin is only marked for deletion at the next pending run, while an unloaded
        /// one is deleted right away. The result is false only when the user cancels the uninstall
        /// dialog.
        /// </summary>
        public bool UninstallOutput(string pluginId, bool showUI)
        {
            ObsaDexOutput output = _featureProvider.GetModules<ObsaDexOutput>()?.FirstOrDefault(x => x.PluginId == pluginId);
            string outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);

            if (output != null)
            {
                if (showUI)
                {
                    var dlg = new UninstallOutputDialog(output.Name);
                    dlg.ShowDialog();

                    if (dlg.Result == UninstallOutputDialogResult.UninstallAndRestart)
                    {
                        UninstallOutputOnNextRun(outputInstallDir);
                        _controller.TryToRestartSnagit();
                        return true;
                    }
                    else if (dlg.Result == UninstallOutputDialogResult.Uninstall)
                    {
                        UninstallOutputOnNextRun(outputInstallDir);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    UninstallOutputOnNextRun(outputInstallDir);
                }
            }
            else
            {
                _directory.DeleteIfExists(outputInstallDir);
            }

            return true;
        }

        public void ShowInstallPermissionsError()
        {
            _messageBoxFactory.ShowMessageBox(MessageBoxType.NoPermissionToInstallPlugin, false);
        }

        /// <summary>
        /// For example, "MyPlugin" passes, while "", " ", ".", ".." and "a/b" fail.
        /// </summary>
        private static bool IsSingleDirectoryName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// outputDir must exist, otherwise File.Create throws DirectoryNotFoundException.
        /// </summary>
        private static void UninstallOutputOnNextRun(string outputDir)
        {
            File.Create(Path.Combine(outputDir, PendingDeleteMarker)).Close();
        }

        /// <summary>
        /// Scans only the immediate subdirectories. A missing OutputInstallDirectory throws
        /// DirectoryNotFoundException, an IOException that DoPendingOutputOperations catches.
        /// </summary>
        private void DoPendingDeleteOperations()
        {
            DirectoryInfo di = new DirectoryInfo(_snagitPaths.OutputInstallDirectory);
            foreach (DirectoryInfo outputDi in di.GetDirectories())
            {
                FileInfo[] deleteFile = outputDi.GetFiles(PendingDeleteMarker);
                if (deleteFile.Length > 0) // directory has pending.delete, so delete it
                {
                    outputDi.Delete(true);
                }
            }
        }

        private void DoPendingInstallOperations()
        {
            // done this way so it doesn't fail when the directory doesn't exist.
            if (!_directory.Exists(_pendingInstallDirectory))
            {
                return;
            }

            // Staged folders without the pending.install marker are not moved and are discarded
            // when PendingInstall is deleted below.
            DirectoryInfo di = new DirectoryInfo(_pendingInstallDirectory);
            foreach (DirectoryInfo outputDi in di.GetDirectories())
            {
                FileInfo[] installFiles = outputDi.GetFiles(PendingInstallMarker);
                if (installFiles.Length > 0) // pending install exists
                {
                    // Any existing target folder is removed first, since DirectoryInfo.MoveTo
                    // fails when the destination already exists.
                    string actualInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, outputDi.Name);
                    _directory.DeleteIfExists(actualInstallDir);
                    outputDi.MoveTo(actualInstallDir);
                    File.Delete(Path.Combine(actualInstallDir, PendingInstallMarker));
                }
            }

            // delete PendingInstall dir
            di.Delete(true);
        }

        /// <summary>
        /// Shows the installed dialog for the first output in the batch, then unsubscribes after
        /// the first event, whether or not that event contained outputs.
        /// </summary>
        private void OnModulesAdded(object sender, ModulesAddedEventArgs args)
        {
            List<ObsaDexOutput> outputs = args.Modules.OfType<ObsaDexOutput>().ToList();

            if (outputs.Count > 0)
            {
                UtilityMethods.CallOnUIThread(() =>
                {
                    new OutputInstalledDialog(outputs.First(), false).ShowDialog(_parentWindowWrapper.Handle);
                }, true);
            }

            _featureProvider.ModulesAdded -= OnModulesAdded;
        }

        /// <summary>
        /// Uses one fixed folder under the temp path and clears it first, so the files from a
        /// previous package never mix with this one. Any extraction failure, such as a missing or
        /// corrupt zip, returns false without a message.
        /// </summary>
        private bool UnzipPackageIntoTemp(string packageFilePath, out string unzippedPackage)
        {
            unzippedPackage = Path.Combine(Path.GetTempPath(), "SolvofenOutputTemp");
            _directory.DeleteIfExists(unzippedPackage);

            try
            {
                ZipFile.ExtractToDirectory(packageFilePath, unzippedPackage);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
