using System;
using System.Collections.Generic;
using System.Linq;

namespace ExtraSteps
{
    /// <summary>
    /// Defines the entry point for the ExtraSteps.exe program which installs accessories and
    /// customizations to ObsaDex software.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Entry point for ExtraSteps.exe.
        /// </summary>
        /// <param name="args">Will contain /ExtraStepsState=install, uninstall, or repair.</param>
        private static int Main(string[] args)
        {
            Dictionary<string, string> argMap = new Dictionary<string, string>();
            args.ToList().ForEach(a =>
            {
                var splat = a.Split('=');
                if (splat.Length == 2)
                {
                    argMap.Add(splat[0], splat[1]);
                }
            });
            
            if(argMap.ContainsKey(SnagitBA.Constants.ExtraStepsState) && 
                argMap[SnagitBA.Constants.ExtraStepsState] == SnagitBA.Constants.ExtraStepsInstallState)
            {
                if(!PreviousSnagitDetection.DetectAndUninstallPreviousVersions())
                {
                    return 1; //Error
                }
            }

            return 0;
        }
    }
}
