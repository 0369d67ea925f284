/*
 * Stores identifiers, checks whether one was added, and clears them all.
 */
namespace ObsaDex.MobileConnect
{
    public interface IIdentifierRepository
    {
        void Add(string id);
        bool Verify(string id);
        void ClearAll();
    }
}
