/*
 * Declares OutputType, whose values are image, animated GIF, video, and combined image and video.
 * It also declares a SecurityCritical controller whose single call checks whether a given
 * executable exists.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace SnagitCommonDotNet.ProgramOutput
{
    [SuppressMessage(
        "StyleCop.CSharp.DocumentationRules",
        "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName",
        Justification = "It's different namespace.")]
    public enum OutputType
    {
        Image,
        AnimatedGIF,
        Video,
        ImageAndVideo
    }

    [SecurityCritical]
    public interface IProgramOutputManagerController
    {
        bool ProgramExists(string executable);
    }
}
