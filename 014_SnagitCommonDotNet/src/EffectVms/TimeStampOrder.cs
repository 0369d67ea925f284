/*
 * Orders of time and date in a stamp; TimeThenDate, 0, is the default.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Time stamp order types.
    /// </summary>
    public enum TimeStampOrder
    {
        TimeThenDate,
        TimeOnly,
        DateThenTime,
        DateOnly
    }
}
