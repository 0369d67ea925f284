/*
 * Base exception for failed assessment calls. Catching it also catches
 * AssessmentNotFoundException, which derives from it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentApiException : Exception
	{
		public AssessmentApiException() { }
		public AssessmentApiException(string message) : base(message) { }
		public AssessmentApiException(string message, Exception inner) : base(message, inner) { }
	}
}
