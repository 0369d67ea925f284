namespace ObsaDex.MobileConnect.HttpServer
{
    public class VersionProvider : IVersionProvider
    {
        private const int _current = 1;
        private const int _minimum = 1;

        public int GetCurrent()
        {
            return _current;
        }

        public int GetMinimum()
        {
            return _minimum;
        }
    }
}
