/*
 * Models one assessment question, with its answer choices, value-based equality and helpers for
 * choice questions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentQuestion : IEquatable<AssessmentQuestion>
	{
		/// <summary>
		/// More than 16 answers, for example 17, makes IsOverMaxNumberAnswers true. Exactly 16
		/// answers is allowed.
		/// </summary>
		private const Int32 _maxAnswerCount = 16;

		public Int32 Id { get; set; }
		[JsonConverter(typeof(StringEnumConverter))]
		public QuestionType Type { get; set; }
		public Int32 ElapsedTimeMilliseconds { get; set; }
		public String Text { get; set; }
		public List<AssessmentAnswer> Answers { get; set; }
		public Int32? CorrectAnswerIndex { get; set; }
		public Boolean IsDeleted { get; set; }

		public Boolean IsOverMaxNumberAnswers
		{
			get
			{
				return this.Answers.Count > _maxAnswerCount;
			}
		}

		public string CorrectAnswerIndexBitShifted
		{
			get
			{
				// Encodes the correct answer as a one-bit mask. Index 2 gives "4", index 0 gives
				// "1", a choice question with no index gives "0", and non-choice questions give an
				// empty string.
				var correctAnswerShifted = HasChoices() ? (CorrectAnswerIndex == null
					? "0"
					: (1 << CorrectAnswerIndex).ToString())
					: string.Empty;
				return correctAnswerShifted;
			}
		}

		public Boolean HasChoices()
		{
			return this.Type == QuestionType.MultipleChoice || this.Type == QuestionType.TrueFalse;
		}

		public AssessmentQuestion()
		{
			this.Answers = new List<AssessmentAnswer>();
		}

		public Boolean Equals(AssessmentQuestion other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Answers are compared in order using default equality. That is reference equality,
			// since AssessmentAnswer defines none.
			return this.Id == other.Id &&
				this.Type == other.Type &&
				this.ElapsedTimeMilliseconds == other.ElapsedTimeMilliseconds &&
				String.Equals(this.Text, other.Text) &&
				this.Answers.SequenceEqual(other.Answers) &&
				this.CorrectAnswerIndex == other.CorrectAnswerIndex &&
				this.IsDeleted.Equals(other.IsDeleted);
		}
	}
}
