/*
 * Builds the per-user, roaming and machine-wide folder paths for settings, outputs, templates,
 * identity cache and fonts. The paths come from special folders supplied by an injected
 * IEnvironment, plus overrides read through IRegistryConfig. The two user settings paths and the
 * list of older settings folders are computed on first read and cached in fields. Registry changes
 * after that read are therefore not seen, while the other properties are recomputed on every
 * access. Several paths are built on UserSettingsDirectory, so its registry override moves them
 * too.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.Wrappers;
using Environment = System.Environment;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	///   Original path gathering came from various locations all over the Snagit Editor.
	///   This class consolidates all of those paths to a single location.
	/// </summary>
	internal class SnagitPaths : ISnagitPaths
	{
        /// <summary>
        /// The oldest major version whose settings live in a numbered subfolder; the countdown in
        /// OldSettingsDirectories stops here.
        /// </summary>
        private const int FirstMajorWithMajorSpecificDirectory = 19;

        private readonly IEnvironment _environment;
		private readonly IRegistryConfig _registry;
        private string _userSettingsDirectory;
		private string _userSettingsDirectoryMajorSpecific;
		private const string TemplateFolder = "Templates";
		private IReadOnlyCollection<string> _oldSettingsDirectories;

		public SnagitPaths(IEnvironment environment, IRegistryConfig registry)
		{
			_environment = environment;
			_registry = registry;
		}

		private string AppDataLocalObsaDexDirectory => Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ExampleSoft");
		private string AppDataRoamingObsaDexDirectory => Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ExampleSoft");

		/// <summary>
		///   The settings path is resolved in this order:
		///   1. Registry value SettingsPath (GetSettingsPath())
		///   2. %LocalAppData%\ExampleSoft\Snagit
		/// </summary>
		public string UserSettingsDirectory
		{
			get
			{
				// The cache is keyed on a non-empty value, so once a non-empty path has been
				// stored the registry is not read again.
				if (!string.IsNullOrEmpty(_userSettingsDirectory))
					return _userSettingsDirectory;

                var registryItem = _registry.GetValue(StringItem.UserSettingsPath);
                // The registry value may contain environment variables such as %LOCALAPPDATA%,
                // which are expanded before use.
                _userSettingsDirectory = !string.IsNullOrEmpty(registryItem)
                ? _environment.ExpandEnvironmentVariables(registryItem)
                : Path.Combine(AppDataLocalObsaDexDirectory, "Snagit");

                return _userSettingsDirectory;
			}
		}

		/// <summary>
		/// The settings path is resolved in this order:
		///   1. Registry value SettingsPath (GetSettingsPath())
		///   2. %LocalAppData%\ExampleSoft\Snagit\21
		/// </summary>
		public string UserSettingsDirectoryMajorSpecific
		{
			get
			{
				if (!string.IsNullOrEmpty(_userSettingsDirectoryMajorSpecific))
					return _userSettingsDirectoryMajorSpecific;

				var registryItem = _registry.GetValue(StringItem.UserSettingsPath);
				// When the registry override is set, this returns the same expanded path as
				// UserSettingsDirectory, with no major-version subfolder appended.
				_userSettingsDirectoryMajorSpecific = !string.IsNullOrEmpty(registryItem)
					? _environment.ExpandEnvironmentVariables(registryItem)
					: Path.Combine(UserSettingsDirectory, SnagitVersionConstants.CurrMajor);

				return _userSettingsDirectoryMajorSpecific;
			}
		}

		public string AppDataRoamingSnagitDirectory => Path.Combine(AppDataRoamingObsaDexDirectory, "Snagit");
		public string AppDataRoamingSnagitDirectoryMajorSpecific => Path.Combine(AppDataRoamingObsaDexDirectory, SnagitVersionConstants.ProductNameWithMajorVersion);
		public string IdentityCacheDirectory => Path.Combine(AppDataRoamingSnagitDirectoryMajorSpecific, "Identity");

        public string OutputInstallRootDirectory 
        {
            get
            {
                return Path.Combine(UserSettingsDirectory, "Outputs");
            }
        }

		public string OutputInstallDirectory
		{
			get
			{
				var outputsDirectory = Path.Combine(OutputInstallRootDirectory, SnagitVersionConstants.CurrMajor);

				// Not cached: the registry is read on each access. A non-empty value replaces the
				// whole versioned default rather than being combined with it.
				var registryInstallPath = _registry.GetValue(StringItem.AccessoryInstallPath);

				if (!string.IsNullOrEmpty(registryInstallPath))
				{
					outputsDirectory = _environment.ExpandEnvironmentVariables(registryInstallPath);
				}

				return outputsDirectory;
			}
		}

		private string SnagitWithVersion => SnagitVersionConstants.ProductNameWithMajorVersion;

		public string DefaultOutputsDirectory
		{
			get
			{
				return Path.Combine(
					_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					"ExampleSoft",
					SnagitWithVersion,
					"DefaultOutputs");
			}
		}

		public string DefaultTemplatesDirectory
		{
			get
			{
				return Path.Combine(
					_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					"ExampleSoft",
					SnagitWithVersion,
					TemplateFolder);
			}
		}

		public string UserTemplatesDirectory => Path.Combine(UserSettingsDirectory, TemplateFolder);

        public string CustomFontsDirectory
        {
            get
            {
                // Unlike the default outputs and templates folders, this uses the plain product
                // folder with no major version, so every major shares it.
                return Path.Combine(
                    _environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "ExampleSoft",
                    "Snagit",
                    "Fonts");
            }
        }

        public IReadOnlyCollection<string> OldSettingsDirectories
		{
			get
			{
				if (_oldSettingsDirectories == null)
				{
					var baseSettingsDirectory = UserSettingsDirectory;
					var directories = new List<string>();
					
                    // Counts down from the previous major to FirstMajorWithMajorSpecificDirectory,
                    // newest first. For example, with CurrMajor "21" this adds base\20, then
                    // base\19. If CurrMajor is not a valid integer, int.Parse throws
                    // FormatException.
                    for (var versionCursor = int.Parse(SnagitVersionConstants.CurrMajor) - 1; versionCursor >= FirstMajorWithMajorSpecificDirectory; versionCursor--)
					{
						var settingsDirectory = Path.Combine(baseSettingsDirectory, versionCursor.ToString());
						directories.Add(settingsDirectory);
					}

					// The unversioned base folder goes last, after all numbered folders, so
					// callers scanning in order try the newest majors first.
					directories.Add(baseSettingsDirectory);
					_oldSettingsDirectories = directories;
				}
				
				return _oldSettingsDirectories;
			}
		}
	}
}
