/*
 * Keeps one list of output view models, fed from built-in outputs, from plugin modules reported by
 * the feature provider, and from plugin folders in the install directory. Those plugin folders go
 * through the feature resolver, and new output modules come back through the ModulesAdded event.
 * Changes to the list are made through UtilityMethods.CallOnUIThread and followed by
 * NotifyOutputsUpdated. Lookups match by OutputId or PluginId, mostly ignoring case. Email and
 * clipboard option view models are copied from and to the registry by a matching pair of methods.
 */
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using static ObsaDex.DependencyInjection.Dependency;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.Outputs
{
	public class OutputManager : IOutputManager, IOutputManagerInterop
	{
		private readonly IOutputController _controller;
		private readonly IFeatureResolver _resolver;
		private readonly ISnagitPaths _snagitPaths;
		private readonly IThreadSafeFeatureProvider _featureProvider;
		private readonly IOutputInstaller _outputInstaller;
		private readonly IOutputUpdater _outputUpdater;
		private readonly IRegistryConfig _registry;
		private readonly IDirectory _directory;
		private readonly IGalsaNex _solvofenOutputUtils;
		public OutputsViewModel ViewModel { get; }

		/// <summary>
		/// Sort key for LoadInstalledOutputsAsync: an output's position here is its sort index, and
		/// ids missing from the list sort after all of them.
		/// </summary>
		private static readonly List<string> DefaultOutputOrder = new List<string> { 
			OutputIds.FileId, 
			OutputIds.EmailId, 
			OutputIds.FtpId, 
			OutputIds.ProgramId, 
			OutputIds.ClipboardId, 
			OutputIds.PrintId, 
			OutputIds.WordId, 
			OutputIds.PowerpointId, 
			OutputIds.ExcelId, 
			OutputIds.Onenote2013Id, 
			OutputIds.ScreencastId, 
			OutputIds.CamtasiaId, 
			OutputIds.KnowmiaId, 
			OutputIds.TwitterId, 
			OutputIds.EvernoteId, 
			OutputIds.YoutubeId, 
			OutputIds.GoogleDriveId, 
			OutputIds.DropboxId, 
			OutputIds.OneDriveId, 
			OutputIds.BoxId, 
			OutputIds.SlackId 
		};

		public OutputManager(
			IOutputController controller,
			IFeatureResolver resolver,
			ISnagitPaths snagitPaths,
			IThreadSafeFeatureProvider featureProvider,
			IOutputInstaller outputInstaller,
			IOutputUpdater outputUpdater,
			IRegistryConfig registry,
			IDirectory directory,
			IGalsaNex solvofenOutputUtils)
		{
			_controller = controller;
			_resolver = resolver;
			_snagitPaths = snagitPaths;
			_featureProvider = featureProvider;
			_outputInstaller = outputInstaller;
			_outputUpdater = outputUpdater;
			_registry = registry;
			_directory = directory;
			_solvofenOutputUtils = solvofenOutputUtils;
			// The install directory is created first so the write check below tests a folder that
			// exists.
			string outputInstallDir = _snagitPaths.OutputInstallDirectory;
			directory.CreateDirectoryIfItDoesntExist(outputInstallDir);
			// CanEditOutputs is computed once, here. Editing needs write access to the install
			// directory, an updater that permits updates, and the registry's AllowOutputManager
			// flag. The update-check command is disabled whenever editing is off.
			ViewModel = new OutputsViewModel
			{
				CanEditOutputs = directory.CanWriteToDirectory(outputInstallDir)
					&& _outputUpdater.CanUpdateOutputs()
					&& _registry.GetValue(BoolItem.AllowOutputManager),
				CheckForOutputUpdates = new RelayCommand(() => _outputUpdater.CheckForOutputUpdatesAsync(ViewModel.Outputs), () => ViewModel.CanEditOutputs)
			};
			// Plugin outputs reach the list only through this handler, so the subscription must be
			// in place before any features are resolved.
			_featureProvider.ModulesAdded += OnModulesAdded;
		}

		public void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes)
		{
			// The output is added only when no entry already has this OutputId, so repeated calls
			// with one id leave a single entry. Null entries are skipped during that check. The
			// icon handle is destroyed after the check, whether or not an output was added.
			UtilityMethods.CallOnUIThread(() =>
				{
					if (ViewModel.Outputs.All(y => (y == null || (y != null && y.OutputId != id))))
					{
						var output = new OutputViewModel(id, title, description, iconHandle, shareTypes);
						ViewModel.Outputs.Add(output);
						ViewModel.NotifyOutputsUpdated();
					}
					NativeMethods.DestroyIcon(iconHandle);
				}, false);
		}

		/// <summary>
		/// Fire-and-forget wrapper for callers that cannot await. The async method below catches
		/// its own directory errors.
		/// </summary>
		public async void LoadInstalledOutputs()
		{
			await LoadInstalledOutputsAsync();
		}

		public async Task LoadInstalledOutputsAsync()
		{
			try
			{
				// Each subdirectory of the install folder is one plugin folder. The
				// pending-install folder is left out so packages not yet installed are not loaded.
				var directories = _directory.GetDirectories(_snagitPaths.OutputInstallDirectory)
					.Where(dir => Path.GetFileName(dir) != OutputInstaller.PendingInstallDirectoryName)
					.ToList();

				await _resolver.ResolveFeaturesInDirectoriesAsync(directories);
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (DirectoryNotFoundException)
			{
			}
			
			UtilityMethods.CallOnUIThread(() =>
				{
					// For example, an output listed first in DefaultOutputOrder gets key 0. An id
					// not in the list gets -1 from IndexOf and is mapped to the list's Count (21),
					// which puts it after the last listed id at index 20.
					ViewModel.Outputs.Sort(item =>
						{
							int index = DefaultOutputOrder.IndexOf(item.PluginId);
							return index == -1 ? DefaultOutputOrder.Count : index;
						});
					ViewModel.NotifyOutputsUpdated();
				}, false);
		}

		private void OnModulesAdded(object sender, ModulesAddedEventArgs args)
		{
			// Only ObsaDexOutput modules are used; other kinds of module in the event are ignored.
			var outputs = args.Modules.OfType<ObsaDexOutput>();
			UtilityMethods.CallOnUIThread(() =>
				{
					foreach (ObsaDexOutput output in outputs)
					{
						// A module whose PluginId is already in the list is skipped, so the same
						// module reported again does not create a duplicate.
						if (ViewModel.Outputs.All(y => y.PluginId != output.PluginId))
						{
							// If building one view model throws, only that output is dropped; the
							// loop goes on and the change notification below still fires.
							try
							{
								var outputVm = new OutputViewModel(output);
								outputVm.ShowOptionsCommand = new RelayCommand(() => ShowOutputOptions(output), () => outputVm.HasOptions);
								outputVm.UninstallOutputCommand = new RelayCommand(() =>
									{
										// The installer's return value becomes IsPendingUninstall,
										// so a failed uninstall leaves the flag false.
										outputVm.IsPendingUninstall = _outputInstaller.UninstallOutput(outputVm.PluginId, true);
									});
								outputVm.UpdateOutputCommand = new RelayCommand(() => _outputUpdater.UpdateOutputAsync(outputVm));
								ViewModel.Outputs.Add(outputVm);
							}
							catch (Exception)
							{
							}
						}
					}
					ViewModel.NotifyOutputsUpdated();
				}, true);
		}

		public OutputViewModel GetOutputVmById(string outputId)
		{
			// The None sentinel is never stored in Outputs, so it is matched here first. Any other
			// id is matched ignoring case, and null is returned when nothing matches.
			if (outputId == OutputViewModel.None.OutputId)
			{
				return OutputViewModel.None;
			}
			return ViewModel.Outputs.FirstOrDefault(
				x => String.Equals(x.OutputId, outputId, StringComparison.OrdinalIgnoreCase));
		}

		private void ShowOutputOptions(ObsaDexOutput output)
		{
			// The screencast output opens its options only after the controller's
			// PrepareScreencast succeeds; otherwise nothing is shown.
			if (output.PluginId == OutputIds.ScreencastId && !_controller.PrepareScreencast())
			{
				return;
			}
			try
			{
				// Exceptions thrown by the plugin's own options code are caught, so they do not
				// propagate to the command that called this method.
				output.ShowOptions();
			}
			catch (Exception)
			{
			}
		}

		public bool IdSupportsDocType(string outputId, DocumentShareType docType)
		{
			// The None id counts as supporting every document type. Any other id must match an
			// OutputId exactly, case included, and have docType among its share-type flags.
			return outputId == OutputViewModel.None.OutputId 
				|| ViewModel.Outputs.Any(output => output.OutputId == outputId && output.ShareTypes.HasFlag(docType));
		}

		/// <summary>
		/// Loads registry values into the email and clipboard option view models. An output that is
		/// missing, or has options of another type, is skipped. CommitRegistryOutputOptions is the
		/// reverse.
		/// </summary>
		public void RefreshRegistryOutputOptions()
		{
			var emailOptions = GetOutputVmById(OutputIds.EmailId)?.Options as EmailOptionsViewModel;
			if (emailOptions != null)
			{
				emailOptions.PasteAsHTML = _registry.GetValue(BoolItem.EmailOutputOptionsUseHtml);
				emailOptions.EmbedImagesInEmail = _registry.GetValue(BoolItem.EmailOutputOptionEmbedImages);
			}

			var clipboardOptions = GetOutputVmById(OutputIds.ClipboardId)?.Options as ClipboardOptionsViewModel;
			if (clipboardOptions != null)
			{
				clipboardOptions.PreventClipboardTransparency = _registry.GetValue(BoolItem.ClipboardOutputOptionPreventTransparency);
			}
		}

		public void CommitRegistryOutputOptions()
		{
			var emailOptions = GetOutputVmById(OutputIds.EmailId)?.Options as EmailOptionsViewModel;
			if (emailOptions != null)
			{
				_registry.SetValue(BoolItem.EmailOutputOptionsUseHtml, emailOptions.PasteAsHTML);
				_registry.SetValue(BoolItem.EmailOutputOptionEmbedImages, emailOptions.EmbedImagesInEmail);
			}

			var clipboardOptions = GetOutputVmById(OutputIds.ClipboardId)?.Options as ClipboardOptionsViewModel;
			if (clipboardOptions != null)
			{
				_registry.SetValue(BoolItem.ClipboardOutputOptionPreventTransparency, clipboardOptions.PreventClipboardTransparency);
			}
		}

		public string ConvertIdToOutputId(string id)
		{
			// Maps a plugin id, matched ignoring case, to the loaded module's Id. If no module
			// matches, the input is returned unchanged.
			var matchingOutput = _featureProvider.GetModules<ObsaDexOutput>()
				.FirstOrDefault(x => string.Equals(x.PluginId, id, StringComparison.OrdinalIgnoreCase));
			return matchingOutput != null ? matchingOutput.Id : id;
		}

		public StringListContainer GetSupportedImageExtensions(string pluginId)
		{
			var matchingOutput = _featureProvider.GetModules<ObsaDexOutput>()
				.FirstOrDefault(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
			// A missing module, a null format list, or a module without image support gives a
			// container whose Values is left null.
			if (matchingOutput?.SupportedFileFormats == null || !matchingOutput.SupportsImages)
			{
				return new StringListContainer();
			}
			// Only image formats count, and each one may add several extensions to the flat list.
			var imageFormats = matchingOutput.SupportedFileFormats.Where(x => x.IsOfType(FileFormatType.Image));
			return new StringListContainer
			{
				Values = imageFormats.SelectMany(x => x.GetExtensions()).ToList()
			};
		}

		public bool IsValidPluginId(string pluginId)
		{
			return ViewModel.Outputs.Any(
				x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
		}

		public bool CanEditOutputs()
		{
			return ViewModel.CanEditOutputs;
		}

		public string GetOutputTitleById(string pluginId)
		{
			var matchingOutput = GetOutputVmById(pluginId);
			// The view model title is preferred. Without one, the name of the module whose
			// PluginId matches exactly, case included, is used; if neither exists the result is
			// null.
			return matchingOutput == null
				? _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => x.PluginId == pluginId)?.Name
				: matchingOutput.Title;
		}

		public string GetOutputIconLocationById(string outputId)
		{
			return _solvofenOutputUtils.GetIconLocationForOutput(outputId);
		}

		public bool OutputSupportsShareType(string pluginId, DocumentShareType shareType)
		{
			// Returns false when no output has this plugin id, matched ignoring case.
			var matchingOutput = ViewModel.Outputs.FirstOrDefault(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
			return matchingOutput != null && matchingOutput.ShareTypes.HasFlag(shareType);
		}
	}
}
