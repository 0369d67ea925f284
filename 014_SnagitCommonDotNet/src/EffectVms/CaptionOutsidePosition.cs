/*
 * Sides for a caption placed outside; Left, value 0, is the default.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Positions of a caption placed outside the image.
    /// </summary>
    public enum CaptionOutsidePosition
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
