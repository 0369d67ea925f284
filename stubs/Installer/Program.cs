// Stand-in for a product's installer (.exe) that the updater runs: writes its command line to "<its path>.args"
// and exits with the number that ends its file name (setup_3010.exe exits with 3010, setup.exe with 0).
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Installer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string path = Assembly.GetEntryAssembly().Location;
            File.WriteAllText(path + ".args", string.Join(" ", args));
            Match code = Regex.Match(Path.GetFileNameWithoutExtension(path), @"\d+$");
            return code.Success ? int.Parse(code.Value) : 0;
        }
    }
}
