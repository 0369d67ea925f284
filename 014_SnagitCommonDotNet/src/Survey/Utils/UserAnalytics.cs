/*
 * Records a survey answer as a custom tracker property named by the analytics question id.
 */
using SnagitCommonDotNet.Trackerbird;

namespace SnagitCommonDotNet.Survey.Utils
{
    public class UserAnalytics : IUserAnalytics
    {
        private readonly ITrackerbirdController _trackerbird;

        public UserAnalytics(ITrackerbirdController trackerbird)
        {
            _trackerbird = trackerbird;
        }
        public bool TrackAnswer(string userAnalyticsQuestionId, string answerText)
        {
            // An id that maps to no known property returns false without tracking anything.
            var id = CustomProperties.GetFromString(userAnalyticsQuestionId);
            if (id == null)
            {
                return false; //invalid
            }

            _trackerbird.SetCustomProperty(id.Value, answerText);

            return true;
        }
    }
}
