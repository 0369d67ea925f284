namespace ValneRa.Server
{
    static class UpdateServerFactory
    {
        /// <summary>
        /// Gets the web service implementation of IUpdateServer.
        /// </summary>
        /// <returns>IUpdateServer</returns>
        public static IUpdateServer GetUpdateServer()
        {
            var updateServer = new ObsaDexWebService();
            return updateServer;
        }
    }
}
