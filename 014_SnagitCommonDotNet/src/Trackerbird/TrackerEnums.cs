namespace SnagitCommonDotNet.Trackerbird
{
    public enum TrackerGroup
    {
        Outputs,
        Survey
    }

    public enum TrackerEvent
    {
        OutputUsed,
        SurveyAnswered
    }
}
