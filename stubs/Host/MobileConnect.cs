// Stand-in for the host program's use of the mobile-connect server (003): the mobileconnect command.
using System;
using System.Globalization;
using System.Net;
using ObsaDex.MobileConnect.HttpServer;

namespace Host
{
    internal static partial class Program
    {
        // mobileconnect <port> [appId] [friendlyName] [maxDimension]: runs the phone file server on 127.0.0.1 until Enter.
        private static int MobileConnect(string[] args)
        {
            var port = int.Parse(args[1], CultureInfo.InvariantCulture);
            var appId = args.Length > 2 ? args[2] : "host";
            var friendlyName = args.Length > 3 ? args[3] : Environment.MachineName;
            var maxDimension = args.Length > 4 ? int.Parse(args[4], CultureInfo.InvariantCulture) : 2048;

            using (var server = new HttpConnectServer(appId, friendlyName, maxDimension))
            {
                server.ListenAddress = IPAddress.Loopback;
                server.CodeScanned += (s, e) => Console.WriteLine("CodeScanned");
                server.TransferStarted += (s, e) => Console.WriteLine($"TransferStarted {e.TransferId} {e.FileName}{e.FileExtension}");
                server.Progress += (s, e) => Console.WriteLine($"Progress {e.TransferId} {e.Progress:P0}");
                server.FileComplete += (s, e) => Console.WriteLine($"FileComplete {e.TransferId} {e.Path}");
                server.FileCanceled += (s, e) => Console.WriteLine($"FileCanceled {e.TransferId} {e.Path}");
                server.TransferFaulted += (s, e) => Console.WriteLine($"TransferFaulted {e.TransferId} {e.Path} {e.Exception.Message}");
                server.ServerError += (s, e) => Console.WriteLine($"ServerError {e.Exception.Message}");

                server.Listen(port);
                Console.WriteLine(server.GetConnectionData());
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
