/*
 * Loads the Survey array from a named file, passing a trialMode flag through to the
 * implementation.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.Survey.Utils
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Will be extracted later")]
    public interface ISurveyLoader
    {
        Model.Survey[] LoadSurveys(string filename, bool trialMode);
    }
}
