/*
 * Exception type for a failed presentation delete, taking an optional message and an inner cause.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation {
	public class DeletePresentationException : Exception {
		public DeletePresentationException() { }
		public DeletePresentationException(string message) : base(message) { }
		public DeletePresentationException(string message, Exception inner) : base(message, inner) { }
	}
}
