/*
 * Filter effect kinds numbered from zero, so an unset value means Soften.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// All Filter effect types.
    /// </summary>
    public enum FilterType
    {
        Soften,
        Sharpen,
        Opacity,
        Monochrome,
        Grayscale,
        Invert
    }
}
