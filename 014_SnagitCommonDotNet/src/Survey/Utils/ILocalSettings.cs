/*
 * Local store of survey answers: lists all answers, saves one, and gets or sets an AnswerSaveState
 * by survey id or by answer. Clear empties the store. Save, set and clear each report success as a
 * bool.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.Survey.Utils
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Will be extracted later")]
    public interface ILocalSettings
    {
        List<SurveyAnswer> GetAnswers();
        bool SaveAnswer(SurveyAnswer answer);
        AnswerSaveState GetSaveState(string surveyId);
        bool SetSaveState(SurveyAnswer answer, AnswerSaveState saveState);
        bool Clear();
    }
}
