// Stand-in for the Windows DirectX diagnostic tool: `dxdiag /t <file>` writes a text report of this machine.
using System;
using System.IO;
using System.Text;

namespace DxDiagStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || !string.Equals(args[0], "/t", StringComparison.OrdinalIgnoreCase))
            {
                Console.Error.WriteLine("usage: dxdiag /t <file>");
                return 1;
            }

            var r = new StringBuilder();
            r.AppendLine("------------------");
            r.AppendLine("System Information");
            r.AppendLine("------------------");
            r.AppendLine($"Time of this report: {DateTime.Now:G}");
            r.AppendLine($"       Machine name: {Environment.MachineName}");
            r.AppendLine($"   Operating System: {Environment.OSVersion}");
            r.AppendLine($"           Language: {System.Globalization.CultureInfo.CurrentCulture.EnglishName}");
            r.AppendLine($"          Processor: {Environment.ProcessorCount} logical processors, {(Environment.Is64BitOperatingSystem ? "64" : "32")}-bit");
            r.AppendLine($"             Memory: {ReadMemInfo()}");
            r.AppendLine($"       Runtime (CLR): {Environment.Version}");
            r.AppendLine($"        User name: {Environment.UserName}");
            r.AppendLine();
            r.AppendLine("---------------");
            r.AppendLine("Display Devices");
            r.AppendLine("---------------");
            r.AppendLine($"       Display: {Environment.GetEnvironmentVariable("DISPLAY") ?? "none"}");
            r.AppendLine();
            r.AppendLine("------------");
            r.AppendLine("Disk & DVD/CD-ROM Drives");
            r.AppendLine("------------");
            foreach (var d in DriveInfo.GetDrives())
            {
                try
                {
                    if (!d.IsReady || d.TotalSize == 0) continue;
                    r.AppendLine($"      Drive: {d.Name}");
                    r.AppendLine($" Free Space: {d.AvailableFreeSpace / 1048576} MB");
                    r.AppendLine($"Total Space: {d.TotalSize / 1048576} MB");
                    r.AppendLine($"File System: {d.DriveFormat}");
                }
                catch (Exception) { }
            }

            try
            {
                File.WriteAllText(args[1], r.ToString());
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
        }

        static string ReadMemInfo()
        {
            try
            {
                foreach (var line in File.ReadAllLines("/proc/meminfo"))
                    if (line.StartsWith("MemTotal:"))
                        return line.Substring(9).Trim();
            }
            catch (Exception) { }
            return "unknown";
        }
    }
}
