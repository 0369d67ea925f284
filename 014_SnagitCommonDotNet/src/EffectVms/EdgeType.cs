/*
 * Edge styles; NoEdge is last, with value 6, so the default value is Torn.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Edge types.
    /// </summary>
    public enum EdgeType
    {
        Torn,
        Wave,
        Saw,
        Sharktooth,
        Fade,
        Bevel,
        NoEdge
    }
}
