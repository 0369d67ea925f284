namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// Used to request a resource that isn't shared with other client groups nor other clients in the client group
	/// </summary>
	public class ClientIdMultiplexingHint : IMultiplexingHint
	{
		readonly string _clientId;

		/// <summary>
		/// Construct Multiplexing Hint
		/// </summary>
		/// <param name="clientId">Client ID</param>
		public ClientIdMultiplexingHint(string clientId)
		{
			_clientId = clientId;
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
			return string.Format("clientid_{0}", _clientId);
		}
	}
}
