/*
 * The explicit values 0, 1 and 2 matter because IntItem.ServerEnvironment stores this choice as a
 * DWord defaulting to Live (2).
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.CyroTro
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "This file contains one enum and it is not worth to have separate file.")]
    public enum ServerEnvironment
    {
        Dev = 0,
        Stage = 1,
        Live = 2,
    }
}
