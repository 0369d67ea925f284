// Stand-in for the product's native host program: one console command per job.
// To add a command: one line in Commands below, and the method in your own file (static partial class Program).
using System;
using System.Collections.Generic;

namespace Host
{
    internal static partial class Program
    {
        private static readonly Dictionary<string, Func<string[], int>> Commands = new Dictionary<string, Func<string[], int>>(StringComparer.OrdinalIgnoreCase)
        {
            { "mobileconnect", MobileConnect },
            { "identity-signin", IdentitySignIn },
            { "identity-unlock", IdentityUnlock },
            { "identity-signout", IdentitySignOut },
            { "updatecheck", UpdateCheck },
            { "updateinstall", UpdateInstall },
            { "registry", RegistryCommand },
            { "output-install", OutputInstallerCommand },
            { "output-load", OutputInstallerCommand },
            { "output-pending", OutputInstallerCommand },
            { "output-defaults", OutputInstallerCommand },
            { "output-uninstall", OutputInstallerCommand },
            { "output-uninstall-all", OutputInstallerCommand },
            { "output-permissions-error", OutputInstallerCommand },
            { "outputs", OutputsCommand },
            { "sharing-state", SharingStateCommand },
            { "signin-context", SignInContextCommand },
            { "dynres-download", DynamicResourcesCommand },
            { "dynres-get", DynamicResourcesCommand },
            { "sharehistory-refresh", ShareHistoryCommand },
            { "featureswitch", FeatureSwitchCommand },
            { "windowutil", WindowUtilCommand },
            { "ui", UiCommand },
        };

        private static int Main(string[] args)
        {
            if (args.Length == 0 || !Commands.TryGetValue(args[0], out var command))
            {
                Console.Error.WriteLine("usage: Host <command> [args]; commands: " + string.Join(", ", Commands.Keys));
                return 2;
            }
            return command(args);
        }
    }
}
