/*
 * Chooses perspective or shear distortion; Perspective, 0, is the default.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Perspective and shear effect types.
    /// </summary>
    public enum PerspectiveType
    {
        Perspective,
        Shear
    }
}
