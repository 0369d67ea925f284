/*
 * Scale modes; PercentageScale, value 0, is the default of unset fields.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Scale types.
    /// </summary>
    public enum ScaleType 
    {
        PercentageScale,
        ScaleToWidth,
        ScaleToHeight,
        ScaleToWidthHeight
    }
}
