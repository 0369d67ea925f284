using System.Collections.Generic;

namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Registered as a transient type, so the identifiers are kept in one static store.
    /// </summary>
    public class IdentifierRepository : IIdentifierRepository
    {
        private static readonly HashSet<string> _ids = new HashSet<string>();

        public void Add(string id)
        {
            lock (_ids)
                _ids.Add(id);
        }

        public bool Verify(string id)
        {
            lock (_ids)
                return _ids.Contains(id);
        }

        public void ClearAll()
        {
            lock (_ids)
                _ids.Clear();
        }
    }
}
