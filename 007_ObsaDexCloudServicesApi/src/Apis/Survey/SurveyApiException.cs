/*
 * Raised by SurveyApi for HTTP failures other than 404 and 401, with the response body as the
 * message.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Survey {
	public class SurveyApiException : Exception {
		public SurveyApiException() : base() { }
		public SurveyApiException(string message) : base(message) { }
		public SurveyApiException(string message, Exception inner) : base(message, inner) { }
	}
}
