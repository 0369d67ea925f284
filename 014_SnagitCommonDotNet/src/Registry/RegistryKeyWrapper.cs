/*
 * Thin wrapper over RegistryKey that opens the base key for the given hive and view on every call
 * and disposes both keys afterwards, so no handles are held between calls.
 */
namespace SnagitCommonDotNet.Registry
{
    using Microsoft.Win32;

    public class RegistryKeyWrapper : IRegistryKeyWrapper
    {
        public object GetValue(RegistryHive hive, RegistryView view, string path, string name, object defaultValue)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey subKey = baseKey.OpenSubKey(path))
            {
                // A missing subkey, a missing value or a null stored value all return
                // defaultValue.
                return subKey?.GetValue(name, defaultValue) ?? defaultValue;
            }
        }

        public void SetValue(RegistryHive hive, RegistryView view, string path, string name, object value,
            RegistryValueKind kind)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey subKey = baseKey.CreateSubKey(path))
            {
                subKey?.SetValue(name, value, kind);
            }
        }

        public bool KeyExists(RegistryHive hive, RegistryView view, string path)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey subKey = baseKey?.OpenSubKey(path))
            {
                // OpenSubKey returns null for a path that does not exist, so existence is simply a
                // non-null key.
                return subKey != null;
            }
        }
    }
}
