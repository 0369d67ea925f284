using System;

namespace ValneRa.Server
{
    static class UpdateServerFactory
    {
        /// <summary>
        /// Gets the implementation of IUpdateServer that Settings.UpdateServer names (assembly!type).
        /// </summary>
        /// <returns>IUpdateServer</returns>
        public static IUpdateServer GetUpdateServer()
        {
            var assemblyAndType = Settings.UpdateServer.Split('!');
            var updateServer = (IUpdateServer)Activator.CreateInstance(assemblyAndType[0], assemblyAndType[1]).Unwrap();
            return updateServer;
        }
    }
}
