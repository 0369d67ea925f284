/*
 * Finds and loads the icon of an installed output, and checks whether a plugin's architecture
 * version fits the one built in here. Icon lookup goes from the output id to the matching enabled
 * output module in the feature provider, then to an Icon.ico file under that plugin's install
 * folder, and finally to the largest frame of that icon.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

using SnagitCommonDotNet.Outputs.Resolver;

using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    internal class GalsaNex : IGalsaNex
    {
        #region Private Methods
        private static BitmapSource GetHighestResIcon(string iconPath)
        {
            try
            {
                using (var iconStream = new FileStream(iconPath, FileMode.Open, FileAccess.Read))
                {
                    // OnLoad reads the frames fully while the stream is open, so they stay usable
                    // after the using block closes it.
                    var frames = new IconBitmapDecoder(iconStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad).Frames;
                    // Sorted by pixel area: frames of 16x16, 32x32 and 256x256 give 256, 1024 and
                    // 65536, so the 256x256 frame comes first.
                    var bigFrames = frames.OrderByDescending(item => item.Width * item.Height).ToList();
                    return bigFrames.Count > 0 ? bigFrames[0] : null;
                }
            }
            catch (Exception)
            {
                // Does not have icon
                return null;
            }
        }
        #endregion Private Methods

        #region Public Methods
        public BitmapSource GetIconForOutput(ObsaDexOutput output)
        {
            // Precondition
            if (output != null)
            {
                // An id with no matching output gives an empty path, which File.Exists rejects, so
                // the result is null.
                var iconPath = GetIconLocationForOutput(output.Id);
                if (File.Exists(iconPath))
                {
                    return GetHighestResIcon(iconPath);
                }
            }

            return null;
        }

        public string GetIconLocationForOutput(string outputId)
        {
            var featureProvider = DependencyContainer.Resolve<IThreadSafeFeatureProvider>();
            var snagitPaths = DependencyContainer.Resolve<SnagitCommonDotNet.Utilities.ISnagitPaths>();
            // GetModules returns only modules of enabled features, so a disabled output is not
            // found; ids match ignoring case.
            var output = featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => string.Equals(x.Id, outputId, StringComparison.OrdinalIgnoreCase));
            if (output != null)
            {
                return Path.Combine(snagitPaths.OutputInstallDirectory, output.PluginId, "Icon.ico");
            }

            return string.Empty;
        }

        public bool SnagitCanUseThisArchitectureVersion(Version architectureVersion, out bool pluginIsNewer)
        {
            var snagitArchitectureVersion = Version.Parse("2.2.0.0");
            pluginIsNewer = architectureVersion > snagitArchitectureVersion;
            // The major must match and the version be no newer: 2.1 passes, 2.3 fails and marks
            // the plugin newer, 3.0 fails and is newer, 1.5 fails and is not newer.
            return snagitArchitectureVersion.Major == architectureVersion.Major && snagitArchitectureVersion >= architectureVersion;
        }

        #endregion Public Methods
    }
}
