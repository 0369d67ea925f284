using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Survey.Model
{
    [JsonConverter(typeof(TolerantStringEnumConverter), AnswerSaveState.Undefined)]
    public enum AnswerSaveState
    {
        /// <summary>
        /// Default for answers that don't have this property set.
        /// </summary>
        Undefined = 0,

        NotAnswered = Undefined,

        /// <summary>
        /// Answer was saved locally, but failed to push to analytics
        /// </summary>
        SavedLocally = 1,

        /// <summary>
        /// Answer was saved and sent to SnagitUserAnalytics
        /// </summary>
        SavedToUserAnalytics = 2,

        /// <summary>
        /// Complete
        /// </summary>
        Complete = 10
    }
}
