namespace SnagitCommonDotNet.Trackerbird
{
    /// <summary>Event groups the host's usage tracker knows; the values come from the host.</summary>
    public enum TrackerGroup
    {
    }

    /// <summary>Events the host's usage tracker knows; the values come from the host.</summary>
    public enum TrackerEvent
    {
    }
}
