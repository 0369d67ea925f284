/*
 * Exception that the chunk batches throw when the storage API fails, keeping the API exception as
 * InnerException.
 */
using System;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	public class UploadFailedException : Exception {
		public UploadFailedException() : base() { }

		public UploadFailedException(String message) : base(message) { }

		public UploadFailedException(String message, Exception inner) : base(message, inner) { }
	}
}
