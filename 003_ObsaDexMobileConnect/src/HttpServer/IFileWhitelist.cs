/*
 * Decides whether an uploaded file name is accepted before any file is created.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IFileWhitelist
    {
        bool IsValid(string fileName);
    }
}
