/*
 * Reads values under a fixed key in HKEY_LOCAL_MACHINE. On 64-bit Windows it uses the 64-bit
 * registry view, so a 32-bit process reads the same key as a 64-bit one.
 */
using System;
using Microsoft.Win32;

namespace SupportTool.Main
{
    internal class RegistryHelper
    {
        const string _supportToolRoot = @"SOFTWARE\ObsaDex\SupportTool";
        private RegistryView _registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

        public bool KeyExists(string keyName)
        {
            return GetRawValue(keyName) != null;
        }

        public bool GetValue(string keyName)
        {
            // A missing key or value gives null, which Convert.ToBoolean turns into false.
            return Convert.ToBoolean(GetRawValue(keyName));
        }

        private object GetRawValue(string keyName)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, _registryView))
            using (RegistryKey subKey = key.OpenSubKey(_supportToolRoot))
            {
                return subKey?.GetValue(keyName);
            }
        }
    }
}
