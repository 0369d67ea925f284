/*
 * Reads the target framework version from an assembly's TargetFrameworkAttribute. The
 * calling-assembly and window overloads pass their assembly to the one that parses it, and any
 * missing piece gives null.
 */
namespace MonitorAware.Helper
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Runtime.Versioning;

    internal static class TargetFramework
    {
        public static Version GetFrameworkVersion()
        {
            // GetCallingAssembly resolves to the assembly whose code called this method, not to
            // this helper's own assembly.
            return GetFrameworkVersion(Assembly.GetCallingAssembly());
        }

        public static Version GetFrameworkVersion(Window window)
        {
            if (window == null)
            {
                return null;
            }

            return GetFrameworkVersion(Assembly.GetAssembly(window.GetType()));
        }

        public static Version GetFrameworkVersion(Assembly assembly)
        {
            var attribute = assembly?.GetCustomAttributes(typeof(TargetFrameworkAttribute), false)?.FirstOrDefault();
            // FrameworkName splits a string such as ".NETCoreApp,Version=v10.0" into name and
            // version; a missing attribute or a null name gives null instead.
            return (attribute as TargetFrameworkAttribute)?.FrameworkName is string frameworkName ? new FrameworkName(frameworkName).Version : null;
        }
    }
}
