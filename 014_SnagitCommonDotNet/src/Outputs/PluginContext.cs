/*
 * Gives plugins access to host services: the parent window handle, per-output preference folders,
 * the product name and the server environment name. Preference folders live under an Output
 * directory inside the roaming Preferences folder. They are created on demand each time they are
 * requested, so a plugin can write into the returned path at once.
 */
using System.IO;
using ObsaDex.ExtensibilityFramework.Plugins;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNet.CyroTro;

namespace SnagitCommonDotNet.Outputs
{
    public class PluginContext : IPluginContext
    {
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private readonly string _outputPrefsDir;
        private readonly IDirectory _directory;
        private readonly IRedirect _redirect;
        private readonly IServerEnvironmentManager _environmentManager;
        public PluginContext(IParentWindowWrapper parentWindowWrapper, ISnagitPaths snagitPaths, IDirectory directory, IRedirect redirect, IServerEnvironmentManager environmentManager)
        {
            _parentWindowWrapper = parentWindowWrapper;
            // Computed once; both GetPreferencesDirectory overloads nest their folders under this
            // path.
            var prefsDir = Path.Combine(snagitPaths.AppDataRoamingSnagitDirectory, "Preferences");
            _outputPrefsDir = Path.Combine(prefsDir, "Output");
            _directory = directory;
            _redirect = redirect;
            _environmentManager = environmentManager;
        }

        public nint GetParentWindowHwnd()
        {
            return _parentWindowWrapper.Handle;
        }

        public string GetPreferencesDirectory(string id)
        {
            // For id "Foo" the result is the roaming folder's Preferences\Output\Foo, created if
            // it is missing.
            var path = Path.Combine(_outputPrefsDir, id);
            _directory.CreateDirectoryIfItDoesntExist(path);
            return path;
        }

        public string GetPreferencesDirectory(string pluginId, string moduleId)
        {
            // Nests two levels, pluginId then moduleId, so each module of a plugin gets its own
            // folder.
            var path = Path.Combine(_outputPrefsDir, pluginId, moduleId);
            _directory.CreateDirectoryIfItDoesntExist(path);
            return path;
        }

        public string GetProductName()
        {
            return _redirect.GetProductName();
        }

        public string GetServerEnvironment()
        {
            ServerEnvironment environment = _environmentManager.GetServerEnvironment();
            // Returns the enum member's name in lowercase, not its numeric value.
            return System.Enum.GetName(typeof(ServerEnvironment), environment).ToLower();
        }
    }
}
