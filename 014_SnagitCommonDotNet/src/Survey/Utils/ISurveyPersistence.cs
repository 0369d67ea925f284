/*
 * Saves an answer and returns the AnswerSaveState it reached, syncs to a remote store, clears, and
 * tells whether a survey was answered or skipped.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.Survey.Utils
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Will be extracted later")]
    public interface ISurveyPersistence
    {
        AnswerSaveState SaveAnswer(SurveyAnswer answer);
        bool SyncToRemote();
        bool Clear();

        bool IsQuestionAnswered(string surveyId);
        bool IsQuestionSkipped(string surveyId);
    }
}
