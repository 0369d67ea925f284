/*
 * Checks for and installs newer versions of plugin outputs. CheckForOutputUpdatesAsync downloads
 * the manifest, sets each known output's latest version and update state, and records its package
 * URL. UpdateOutputAsync can only update outputs whose URL was recorded by that check. It
 * downloads the package and hands it to the installer, then marks the output as pending restart
 * once installation completes.
 */
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using static ObsaDex.DependencyInjection.Dependency;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Outputs.Updater
{
	internal sealed class OutputUpdater : IOutputUpdater
	{
		private readonly IOutputInstaller _outputInstaller;
		private readonly IRegistryConfig _registry;
		private readonly IAppUtilsController _appUtils;
		private readonly IOutputDownloader _downloader;
		private readonly IMessageBoxFactory _messageBoxFactory;

		/// <summary>
		/// Package URL for each plugin id, filled from the last manifest check. Entries are
		/// overwritten by later checks and never removed.
		/// </summary>
		private readonly Dictionary<string, string> _latestPackageFileLocations = new Dictionary<string, string>();

		public OutputUpdater(
			IOutputInstaller outputInstaller,
			IRegistryConfig registry,
			IAppUtilsController appUtils,
			IOutputDownloader downloader,
			IMessageBoxFactory messageBoxFactory)
		{
			_outputInstaller = outputInstaller;
			_registry = registry;
			_appUtils = appUtils;
			_downloader = downloader;
			_messageBoxFactory = messageBoxFactory;
		}

		public async Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs)
		{
			string manifestXml = await _downloader.DownloadOutputManifestXmlAsync();
			UpdateOutputUpdateInfo(manifestXml, outputs);
		}

		public async Task UpdateOutputAsync(IOutputUpdateInfo output)
		{
			if (!CanUpdateOutputs())
			{
				return;
			}

			// Without a URL from a prior manifest check, the method falls through to the error
			// message below.
			if (_latestPackageFileLocations.ContainsKey(output.PluginId))
			{
				try
				{
					output.CurrentUpdateState = UpdateState.InProgress;
					string packageUrl = _latestPackageFileLocations[output.PluginId];
					string packageFile = await _downloader.DownloadOutputPackageAsync(packageUrl);


					if (!string.IsNullOrEmpty(packageFile))
					{
						EventHandler updateFinishedHandler = null;
						// The handler removes itself so it runs for this one installation only,
						// then deletes the downloaded package file.
						updateFinishedHandler = (s, a) =>
						{
							output.CurrentUpdateState = UpdateState.PendingRestart;
							_outputInstaller.InstallationComplete -= updateFinishedHandler;

							if (File.Exists(packageFile))
							{
								File.Delete(packageFile);
							}
						};
						_outputInstaller.InstallationComplete += updateFinishedHandler;
						_outputInstaller.InstallOutput(packageFile, false);
						// On success the method returns here, and the state stays InProgress until
						// the installer raises InstallationComplete.
						return;
					}
				}
				catch (Exception)
				{
				}
			}

			// Reached when no URL is known, the download gave no file, or an exception was caught.
			// The user is shown an error and the output goes back to Available so it can be
			// retried.
			_messageBoxFactory.ShowMessageBox(MessageBoxType.PluginUpdateError, false);
			output.CurrentUpdateState = UpdateState.Available;
		}

		public bool CanUpdateOutputs()
		{
			bool noUpdateSupport = _registry.GetValue(BoolItem.NoAutoUpdateSupport);
			bool isLectora = _registry.GetValue(BoolItem.LectoraMode);
			bool isBetaActive = _appUtils.IsBetaActive();
			// Updates are allowed only when NoAutoUpdateSupport and LectoraMode are both off and
			// no beta is active.
			return !noUpdateSupport && !isLectora && !isBetaActive;
		}

		private void UpdateOutputUpdateInfo(string manifest, IEnumerable<IOutputUpdateInfo> outputs)
		{
			OutputManifestParser parser;
			try
			{
				parser = new OutputManifestParser(manifest);
			}
			catch (XmlException)
			{
				// Malformed manifest XML ends the check quietly, and every output keeps its
				// previous state.
				return;
			}

			var utilities = DependencyContainer.Resolve<IGalsaNex>();

			foreach (OutputManifestEntry entry in parser.GetManifestEntries())
			{
				// Entries built for an architecture version this application cannot use are
				// skipped entirely: no version, state or URL is recorded.
				if (utilities.SnagitCanUseThisArchitectureVersion(entry.ArchitectureVersion, out bool _))
				{
					IOutputUpdateInfo info = outputs.FirstOrDefault(x => x.PluginId == entry.Id);
					if (info != null)
					{
						info.LatestAvailableVersion = entry.Version;
						// For example, a current version of 1.2 against a manifest version of 1.3
						// gives Available, while 1.3 against 1.3 gives UpToDate.
						info.CurrentUpdateState = info.CurrentVersion < info.LatestAvailableVersion
							? UpdateState.Available
							: UpdateState.UpToDate;
						_latestPackageFileLocations[entry.Id] = entry.PackageUrl;
					}
				}
			}
		}
	}
}
