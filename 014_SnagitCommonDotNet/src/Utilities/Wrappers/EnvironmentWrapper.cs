using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IEnvironment
    {
        string GetFolderPath(Environment.SpecialFolder folder);

        string ExpandEnvironmentVariables(string name);
    }

    public class EnvironmentWrapper : IEnvironment
    {
        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        public string ExpandEnvironmentVariables(string name)
        {
            return Environment.ExpandEnvironmentVariables(name);
        }
    }
}
