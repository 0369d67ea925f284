/*
 * Writes one piece of data to the request log.
 */
namespace ObsaDex.MobileConnect
{
    public interface IRequestLogWriter
    {
        void Write(string dataToLog);
    }
}
