/*
 * Bit flags for how the files saved from a capture are treated, meant to be combined with bitwise
 * OR. Example: ImageShareType | MultiFileShareType is 9, and ImageAndVideoShareType is 3, the same
 * bits as image plus video.
 */
namespace SnagitCommonDotNet.Outputs
{
    using System;

    /// <summary>
    /// Share treatments desired for the file(s) saved from a capture
    /// </summary>
    [Flags]
    public enum DocumentShareType
    {
        NoShareType             = 0, // indicates no type
        ImageShareType          = 1, // indicates image treatment is desired
        VideoShareType          = 2, // indicates video treatment is desired
        ImageAndVideoShareType  = ImageShareType | VideoShareType, // indicates image and video treatment is desired
        AnimatedImageShareType  = 4, // indicates animated image treatment is desired
        /// <summary>
        /// Value 8 is a bit of its own, so the multiple-file flag can be added to any combination
        /// of the other treatments.
        /// </summary>
        MultiFileShareType      = 8  // indicates that multiple (rather than single) files are the result of a capture
    }
}
