/*
 * Implements IMultiplexingHint for a single client id, using the same header name as
 * ClientGroupMultiplexingHint.
 */
namespace ObsaDex.CloudServices.Api
{
    public class ClientIdMultiplexingHint : IMultiplexingHint
    {
        private const string _clientIdPrefix = "clientid_";
        private readonly string _clientId;
        private static readonly string _multiplexingHintHeaderName = "tscmultiplexinghint";

        public ClientIdMultiplexingHint(string clientId)
        {
            _clientId = clientId;
        }

        public string GetName()
        {
            return _multiplexingHintHeaderName;
        }

        public string GetValue()
        {
            // Only the prefix tells the two hint kinds apart. For id "42" this returns
            // "clientid_42"; a null id gives just "clientid_".
            return _clientIdPrefix + _clientId;
        }
    }
}
