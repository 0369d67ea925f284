/*
 * Storage API exception subtype with only the usual constructors, so handlers of
 * StorageApiException also catch it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class InvalidCloudFileException : StorageApiException
	{
		public InvalidCloudFileException() { }

		public InvalidCloudFileException(string message) : base(message) { }

		public InvalidCloudFileException(string message, Exception inner) : base(message, inner) { }
	}
}
