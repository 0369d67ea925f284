namespace SnagitCommonDotNet.Registry
{
    using Microsoft.Win32;

    public class RegistryKeyWrapper : IRegistryKeyWrapper
    {
        public object GetValue(RegistryHive hive, RegistryView view, string path, string name, object defaultValue)
        {
            var baseKey = RegistryKey.OpenBaseKey(hive, view);
            RegistryKey subKey = baseKey.OpenSubKey(path);
            return subKey?.GetValue(name, defaultValue) ?? defaultValue;
        }

        public void SetValue(RegistryHive hive, RegistryView view, string path, string name, object value,
            RegistryValueKind kind)
        {
            // wrtiable set using third, optional argument of OpenSubKey
            // more info: http://msdn.microsoft.com/en-us/library/31syfc99(v=vs.110).aspx
            var baseKey = RegistryKey.OpenBaseKey(hive, view);
            RegistryKey subKey = baseKey.OpenSubKey(path, true);
            subKey?.SetValue(name, value, kind);
        }

        public bool KeyExists(RegistryHive hive, RegistryView view, string path)
        {
            var baseKey = RegistryKey.OpenBaseKey(hive, view);
            return baseKey?.OpenSubKey(path) != null;
        }
    }
}
