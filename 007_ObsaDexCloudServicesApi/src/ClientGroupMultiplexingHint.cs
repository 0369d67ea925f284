/*
 * Implements IMultiplexingHint for a client group: the header name is fixed, and the value is the
 * group string after a constant prefix.
 */
namespace ObsaDex.CloudServices.Api
{
    public class ClientGroupMultiplexingHint : IMultiplexingHint
    {
        private const string _clientGroupPrefix = "clientgroup_";
        private static readonly string _multiplexingHintHeaderName = "tscmultiplexinghint";

        private readonly string _clientGroup;

        public ClientGroupMultiplexingHint(string clientGroup)
        {
            _clientGroup = clientGroup;
        }

        public string GetName()
        {
            return _multiplexingHintHeaderName;
        }

        public string GetValue()
        {
            // For group "abc" this returns "clientgroup_abc". A null group yields only the prefix,
            // because string concatenation treats null as empty.
            return _clientGroupPrefix + _clientGroup;
        }
    }
}
