// Stand-in for the product's use of the updater (016/017): updatecheck and updateinstall commands.
using System;
using System.Collections.Generic;
using System.Threading;
using MeldaLia;

namespace Host
{
    internal static partial class Program
    {
        // updatecheck "<product>" <version>: asks the updater whether a newer version is available.
        private static int UpdateCheck(string[] args)
        {
            using (var update = new ProductUpdateViewModel(new KeyValuePair<string, string>(args[1], args[2])))
            {
                Console.WriteLine("NewVersionAvailable " + update.IsNewVersionAvailable(args[1], args[2]));
            }
            return 0;
        }

        // updateinstall "<product>" <version>: launches the updater with install and prints each status until it ends.
        private static int UpdateInstall(string[] args)
        {
            using (var update = new ProductUpdateViewModel(new KeyValuePair<string, string>(args[1], args[2])))
            using (var done = new ManualResetEventSlim())
            {
                update.PropertyChanged += (s, e) =>
                {
                    Console.WriteLine($"{e.PropertyName} {update.CurrentStatus} {update.Message}");
                    if (!string.IsNullOrEmpty(update.Message))
                    {
                        done.Set();
                    }
                };
                update.LaunchUpdater(args[1], args[2], true);
                if (!string.IsNullOrEmpty(update.Message) || !done.Wait(TimeSpan.FromMinutes(5)))
                {
                    Console.WriteLine($"Stopped {update.CurrentStatus} {update.Message}");
                    return 1;
                }
            }
            return 0;
        }
    }
}
