/*
 * Builds the title and version strings that RestClientExtensions puts into the client's User-Agent
 * header.
 */
using System.Reflection;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class AssemblyInfoExtensions
    {
        public static string GetTitle(this Assembly assembly)
        {
            // FullName holds the assembly name, version, culture and public key token, not a bare
            // title.
            return assembly.FullName;
        }

        public static string GetVersion(this Assembly assembly)
        {
            // Prefers the informational version. Without that attribute, it falls back to the
            // AssemblyName version behind a fixed prefix.
            var informationalVersion = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();

            if (informationalVersion != null)
            {
                return informationalVersion.InformationalVersion;
            }

            var executingAssemblyName = assembly.GetName();

            return $"Executing Assembly version: {executingAssemblyName.Version}";
        }
    }
}
