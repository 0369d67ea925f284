using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ExtraSteps
{
    /// <summary>
    /// Defines methods to aid in detecting a previous Snagit installation
    /// </summary>
    internal static class PreviousSnagitDetection
    {
        private const string HklmUninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        
        /// <summary>
        /// Detects and uninstalls previous Snagit versions known to this ExtraSteps installer
        /// </summary>
        /// <returns>True if no uninstall is needed or is successful for all previous installations</returns>
        public static bool DetectAndUninstallPreviousVersions()
        {
            bool allSucceeded = true;
            foreach (string productCode in PreviousSnagitVersions)
            {
                //Even if one fails, we still want to try to uninstall ALL previous versions
                allSucceeded = RunMsiExecUninstall(productCode) && allSucceeded;
            }

            return allSucceeded;
        }

        /// <summary>
        /// Checks for an UninstallString key/value in the appropriate registry location for the given product code
        /// using the view that was used to install that version. Versions &lt; 22 installed the x86 registry view.
        /// This method handles checking in the appropriate locations on x64 systems as necessary.
        /// </summary>
        /// <param name="productCode">The installer product code to check for.</param>
        /// <returns>True if an UninstallString is found, false otherwise.</returns>
        private static bool CheckForUninstallString(string productCode)
        {
            if (!Environment.Is64BitOperatingSystem)
            {
                return CheckForUninstallString(productCode, RegistryView.Registry32);
            }
            else
            {
                return CheckForUninstallString(productCode, RegistryView.Registry64) ||
                       //Explicitly check for x32 since we also support installing with x32 on x64 systems
                       CheckForUninstallString(productCode, RegistryView.Registry32);
            }
        }

        /// <summary>
        /// Checks for an UninstallString key/value in the appropriate registry location for the given product 
        /// code using the view.
        /// </summary>
        /// <param name="productCode">The installer product code to check for.</param>
        /// <param name="view">The registry view in which to look for the uninstall key.</param>
        /// <returns>True if an UninstallString is found, false otherwise.</returns>
        private static bool CheckForUninstallString(string productCode, RegistryView view)
        {
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (var programKey = hklm.OpenSubKey(HklmUninstallRegKey + productCode))
            {
                if (programKey != null && programKey.GetValueNames().ToList().Contains("UninstallString"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs msiexec.exe with the necessary flags to uninstall the version identified
        /// by the given product code.
        /// </summary>
        /// <param name="productCode">The product code of the product version to uninstall.</param>
        /// <returns></returns>
        private static bool RunMsiExecUninstall(string productCode)
        {
            try
            {
                //Only attempt install if an UninstallString is found for the given productCode.
                if (CheckForUninstallString(productCode))
                {
                    using (Process p = new Process()
                    {
                        StartInfo =
                        {
                            FileName = "msiexec.exe",
                            Arguments = $"/X {productCode} /qn UPGRADINGPRODUCTCODE=" +
                                SnagitBA.Constants.ProductCode,
                            UseShellExecute = false,
                            Verb = "runas" // "Run As Administrator" - Prompts for elevation
                        }
                    })
                    {
                        p.Start();
                        p.WaitForExit();

                        //MSI error code 0 is success; 3010 and 1641 are success with a reboot required/initiated
                        if (p.ExitCode != 0 && p.ExitCode != 3010 && p.ExitCode != 1641)
                        {
                            return false;
                        }
                    }
                }
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// List of Snagit product codes for uninstalling versions of Snagit released before this
        /// v22 build that contains and installs this ExtraSteps bootstrapper application. After this
        /// version ships, any future builds of Snagit will not include ExtraSteps and therefore will
        /// not need these specific product codes.
        /// </summary>
        private static readonly string[] PreviousSnagitVersions = 
        {
            SnagitBA.Constants.ProductCode21_4_6,
            SnagitBA.Constants.ProductCode21_4_5,
            SnagitBA.Constants.ProductCode21_4_4,
            SnagitBA.Constants.ProductCode21_4_3,
            SnagitBA.Constants.ProductCode21_4_2,
            SnagitBA.Constants.ProductCode21_4_1,
            SnagitBA.Constants.ProductCode21_4_0,
            SnagitBA.Constants.ProductCode21_3_1,
            SnagitBA.Constants.ProductCode21_3_0,
            SnagitBA.Constants.ProductCode21_2_1,
            SnagitBA.Constants.ProductCode21_2_0,
            SnagitBA.Constants.ProductCode21_1_0,
            SnagitBA.Constants.ProductCode21_0_2,
            SnagitBA.Constants.ProductCode21_0_1,
            SnagitBA.Constants.ProductCode21_0_0
        };
    }
}
