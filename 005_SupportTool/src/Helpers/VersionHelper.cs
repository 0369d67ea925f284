using System;
using System.Reflection;

namespace SupportTool.Helpers
{
    public class VersionHelper
    {
        /// <summary>
        ///  This method gets the first three number version of the executing assembly.  This is the abbreviated version used to help track users.
        /// </summary>
        /// <returns></returns>
        public static string FirstThreeNumbersOfProgramVersion()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }
    }
}
