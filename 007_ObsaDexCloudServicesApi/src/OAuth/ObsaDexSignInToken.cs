/*
 * Holds a sign-in token string together with its expiration time.
 */
using System;

namespace ObsaDex.CloudServices.Api.OAuth {
	public class ObsaDexSignInToken
	{
		public string Token { get; set; }
		public DateTime Expiration { get; set; }
	}
}
