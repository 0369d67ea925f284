/*
 * Thrown on a 404. Handlers for AssessmentApiException also catch it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentNotFoundException : AssessmentApiException
	{
		public AssessmentNotFoundException() { }
		public AssessmentNotFoundException(string message) : base(message) { }
		public AssessmentNotFoundException(string message, Exception inner) : base(message, inner) { }
	}
}
