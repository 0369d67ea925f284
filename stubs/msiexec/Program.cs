// Stand-in for Windows Installer's msiexec.exe: "/X {code}" removes that product's Uninstall key
// (Mono's registry, MONO_REGISTRY_PATH) and exits 0, or 1605 when the product is not installed.
using System;
using Microsoft.Win32;

namespace MsiExecStandIn
{
    internal static class Program
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const int ErrorUnknownProduct = 1605;
        private const int ErrorInvalidCommandLine = 1639;

        private static int Main(string[] args)
        {
            int x = Array.FindIndex(args, a => a.Equals("/X", StringComparison.OrdinalIgnoreCase));
            if (x < 0 || x + 1 >= args.Length)
            {
                return ErrorInvalidCommandLine;
            }

            string productCode = args[x + 1];
            using (var uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey, true))
            {
                using (var product = uninstall?.OpenSubKey(productCode))
                {
                    if (product == null)
                    {
                        return ErrorUnknownProduct;
                    }
                }

                uninstall.DeleteSubKeyTree(productCode);
            }

            return 0;
        }
    }
}
