using Microsoft.Win32;
using System;
using System.CodeDom;

namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// Wrapper around Registry Key class so we can mock it in tests
    /// </summary>
    public interface IRegistryKeyWrapper
    {
        object GetValue(RegistryHive hive, RegistryView view, String path, String name, object defaultValue);
        void SetValue(RegistryHive hive, RegistryView view, String path, String name, object value, RegistryValueKind kind);
        bool KeyExists(RegistryHive hive, RegistryView view, String path);
        
    }
}
