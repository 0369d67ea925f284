/*
 * Checks a request signature against its timestamp; HttpConnectServer registers CallSignature for
 * it.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
    public interface ICallSignature
    {
        bool IsValid(string signature, string requestTimestamp);
    }
}
