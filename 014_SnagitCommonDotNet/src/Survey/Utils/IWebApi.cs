/*
 * Posts a survey answer with its texts; the email-marketing opt-in defaults to false. Also asks
 * whether a survey was answered.
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.Survey.Utils
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Will be extracted later")]
    public interface IWebApi
    {
        bool PostAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = false);

        bool IsQuestionAnswered(string surveyId);
    }
}
