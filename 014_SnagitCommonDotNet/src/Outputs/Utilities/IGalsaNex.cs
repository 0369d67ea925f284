/*
 * Gives an output's icon as a BitmapSource or as a location string, and checks an architecture
 * version; the out flag reports whether the plugin is newer.
 */
using System.Windows.Media.Imaging;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    public interface IGalsaNex
    {
        BitmapSource GetIconForOutput(ObsaDexOutput output);

        string GetIconLocationForOutput(string outputId);

        bool SnagitCanUseThisArchitectureVersion(System.Version architectureVersion, out bool pluginIsNewer);
    }
}
