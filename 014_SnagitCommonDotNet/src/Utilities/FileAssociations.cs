/*
 * Opens the Windows advanced file-association dialog for the application registered as "SnagIt."
 * plus the executing assembly's major version, for example "SnagIt.5" for version 5.2.
 */
using System;
using System.Reflection;

namespace SnagitCommonDotNet.Utilities
{
    public class FileAssociations
    {
        static public void ShowFileAssociationsDialog()
        {
            int version = Assembly.GetExecutingAssembly().GetName().Version.Major;
            var appReg = new ApplicationAssociationRegistrationUI();
            IApplicationAssociationRegistrationUI iAppReg = (IApplicationAssociationRegistrationUI)appReg;
            iAppReg.LaunchAdvancedAssociationUI(string.Format("SnagIt.{0}", version));
        }

    }
}
