/*
 * Returns a string identifier.
 */
namespace ObsaDex.MobileConnect
{
    public interface IIdentifierProvider
    {
        string GetId();
    }
}
