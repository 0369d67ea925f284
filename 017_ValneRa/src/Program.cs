using System;
using System.Collections.Generic;
using MeldaLia;
using ValneRa.Server;
using ValneRa.StateClasses;

namespace ValneRa
{
    static class Program
    {
        /// <summary>
        /// [checkfornewversion|checkforsamemajor|reseterrors] "product" version [install].
        /// The two checks exit with 1 when an update is available, else 0.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Logging.Info("SOLVOFENUpdClt: " + String.Join(" ", args));
            var arguments = new List<string>(args);
            var command = String.Empty;
            if (arguments.Count > 0 && (arguments[0] == "checkfornewversion" || arguments[0] == "checkforsamemajor" || arguments[0] == "reseterrors"))
            {
                command = arguments[0];
                arguments.RemoveAt(0);
            }

            if (arguments.Count < 2)
            {
                Logging.Error("Usage: SOLVOFENUpdClt [checkfornewversion|checkforsamemajor|reseterrors] \"product\" version [install]");
                return 0;
            }

            var productAndVersion = new KeyValuePair<string, string>(arguments[0], arguments[1]);
            if (!SettingFileHelper.IsProductConfigured(productAndVersion))
            {
                Logging.Error("Product not configured: " + productAndVersion);
                return 0;
            }

            var productSetting = new ProductSettingViewModel(productAndVersion);
            if (command == "checkfornewversion" || command == "checkforsamemajor")
            {
                var updateData = UpdateServerFactory.GetUpdateServer().GetUpdates(productSetting, Environment.OSVersion.Version, Environment.Version);
                var available = updateData != null
                    && (command == "checkfornewversion" || new Version(updateData.NextVersion).Major == new Version(productAndVersion.Value).Major);
                Logging.Info(command + ": " + available);
                return available ? 1 : 0;
            }

            using (var productUpdate = new ProductUpdateViewModel(productAndVersion))
            {
                if (command == "reseterrors")
                {
                    if ((int)productUpdate.CurrentStatus % 4 == 3)
                    {
                        productUpdate.CurrentStatus = StatusValue.Idle;
                    }
                    productUpdate.Message = String.Empty;
                    productUpdate.RetryCount = 0;
                    productUpdate.SaveToSettingsFile();
                    return 0;
                }

                // Message ends the state loop; the last run's message is no reason to stop this one.
                productUpdate.Message = String.Empty;
                StateManager.IterateThroughTheStates(productSetting, productUpdate, arguments.Count > 2 && arguments[2] == "install");
            }
            return 0;
        }
    }
}
