/*
 * General profile-service exception, used for any status without a more specific mapping,
 * including 400, 402 and 403.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Profile {
	public class ProfileApiException : Exception {
		public ProfileApiException() : base() { }
		public ProfileApiException(string message) : base(message) { }
		public ProfileApiException(string message, Exception inner) : base(message, inner) { }
	}
}
