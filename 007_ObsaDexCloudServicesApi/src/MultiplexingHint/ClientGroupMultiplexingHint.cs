namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// Used to request a resource that is shared amongst all clients in the client group
	/// </summary>
	public class ClientGroupMultiplexingHint : IMultiplexingHint
	{
		readonly string _clientGroup;

		/// <summary>
		/// Construct Multiplexing Hint
		/// </summary>
		/// <param name="clientGroup">Client group ID</param>
		public ClientGroupMultiplexingHint(string clientGroup)
		{
			_clientGroup = clientGroup;
		}


		/// <summary>
		/// Gets the header name.
		/// </summary>
		/// <returns>The request header name that contains information about which resource to use</returns>
		public string GetName()
		{
			return "tscmultiplexinghint";
		}


		/// <summary>
		/// Gets the header value.
		/// </summary>
		/// <returns>The header value.</returns>
		public string GetValue()
		{
			return string.Format("clientgroup_{0}", _clientGroup);
		}
	}
}
