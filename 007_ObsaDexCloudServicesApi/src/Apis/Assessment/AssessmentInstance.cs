/*
 * One recorded attempt: who took it, the grade, and when it started and finished.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentInstance
	{
		public string ObsaDexId { get; set; }
		public string Email { get; set; }
		public string DisplayName { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public double Grade { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime QuizFinishTime { get; set; }
	}
}
