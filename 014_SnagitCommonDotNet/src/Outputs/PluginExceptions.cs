/*
 * Two serializable exception types for plugin problems, neither carrying a message.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
    [Serializable]
    class InvalidPluginException : Exception
    {
        public InvalidPluginException()
        {
        }
    }

    [Serializable]
    class IncompatiblePluginException : Exception
    {
        /// <summary>
        /// Set once in the constructor; tells whether the plugin is the newer side of the mismatch.
        /// </summary>
        public bool PluginIsNewer { get; }
        public IncompatiblePluginException(bool pluginIsNewer)
        {
            PluginIsNewer = pluginIsNewer;
        }
    }
}
