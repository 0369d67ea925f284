/*
 * Turns a header value back into a hint by case-insensitive prefix: "clientgroup_abc" gives a
 * client-group hint for "abc", and "CLIENTID_x" gives a client-ID hint for "x". A bare prefix such
 * as "clientgroup_", or any unprefixed value, becomes a client-ID hint holding the whole string.
 */
using System;

namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	public class MultiplexingHintFactory : IMultiplexingHintFactory
	{
		public IMultiplexingHint CreateFromHeaderValue(string headerValue)
		{
			// for backwards compatibility, returns a ClientIdMultiplexingHint if no prefix is included
			if(headerValue.StartsWith("clientgroup_", StringComparison.OrdinalIgnoreCase) &&
			   headerValue.Length > "clientgroup_".Length)
			{
				return new ClientGroupMultiplexingHint(headerValue.Substring("clientgroup_".Length));
			}
			if(headerValue.StartsWith("clientid_", StringComparison.OrdinalIgnoreCase) &&
			   headerValue.Length > "clientid_".Length)
			{
				return new ClientIdMultiplexingHint(headerValue.Substring("clientid_".Length));
			}

			return new ClientIdMultiplexingHint(headerValue);
		}
	}
}
