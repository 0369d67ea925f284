/*
 * Defines the kinds of image effect and the two colour-replacement modes. Both are plain enums
 * numbered from zero in declaration order, so EffectNone is 0 and EffectImageResolution is 15.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Effect types.
    /// </summary>
    public enum EffectType
    {
        EffectNone,
        EffectFilter,
        EffectBorder,
        EffectShadow,
        EffectCaption,
        EffectColorReplacement,
        EffectScale,
        EffectEdge,
        EffectTrim,
        EffectColorAdjustment,
        EffectRotation,
        EffectWatermark,
        EffectPerspectiveShear,
        EffectPageCurl,
        EffectSpotlightMagnify,
        EffectImageResolution
    }

    /// <summary>
    /// Color replacement modes.
    /// </summary>
    public enum ColorReplacementMode
    {
        /// <summary>
        /// Replace is 0, so it is the default of an unset field.
        /// </summary>
        Replace,
        Swap
    }
}
