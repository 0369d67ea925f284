/*
 * Loads survey questions from a JSON file in a Surveys folder beside this assembly. The file is
 * one object keyed by section: "en" holds the base questions, a language code holds translations
 * matched by position, and "revenera" supplies analytics ids and answer values. English text is
 * kept alongside any translation, and the result is filtered to trial or paid users. Any failure
 * to load or validate the base section returns null.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey.Utils
{
    public class SurveyLoader : ISurveyLoader
    {
        private const string JsonEnglish = "en";
        private const string JsonUserAnalytics = "revenera";
        private const string SurveysFolder = "Surveys";
        public Model.Survey[] LoadSurveys(string filename, bool trialMode)
        {
            // For example, "x.json" becomes "<assembly directory>\Surveys\x.json".
            filename = GetFullPath(filename);
            if (string.IsNullOrEmpty(filename) || File.Exists(filename) == false)
            {
                return null;
            }

            // The two-letter code of the current UI culture, such as "de", selects the translation
            // section.
            return ParseSurveys(File.ReadAllText(filename), CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, trialMode);
        }

        internal static Model.Survey[] ParseSurveys(string content, string language, bool trialMode)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(language))
            {
                return null;
            }

            try
            {
                var json = JObject.Parse(content);
                if (json == null)
                {
                    return null;
                }

                var englishSurveyQuestions = json[JsonEnglish]?.ToObject<Model.Survey[]>();
                if (englishSurveyQuestions == null)
                {
                    return null;
                }
                
                // One null or invalid English entry rejects the whole file.
                if (englishSurveyQuestions.Any(x => x == null || x.IsValid() == false))
                {
                    return null;
                }

                foreach (var surveyQuestion in englishSurveyQuestions)
                {
                    // English text is copied before translation overwrites Question and Answers,
                    // so saved answers stay in English.
                    surveyQuestion.QuestionEn = surveyQuestion.Question;
                    surveyQuestion.AnswersEn = surveyQuestion.Answers;
                }

                // If the language section is missing or its shape differs, the English text is
                // shown.
                if (language != JsonEnglish)
                {
                    var localizedSurveyQuestions = json[language]?.ToObject<Model.Survey[]>();
                    MergeLocalizedData(englishSurveyQuestions, localizedSurveyQuestions);
                }

                // If this section is missing or mismatched, analytics ids stay null.
                var userAnalyticsSurveyQuestions = json[JsonUserAnalytics]?.ToObject<Model.Survey[]>();
                MergeUserAnalyticsData(englishSurveyQuestions, userAnalyticsSurveyQuestions);

                // Trial users get entries with ShowTrialUser set, and paid users get entries with
                // ShowPaidUser set. Both flags default to true.
                return englishSurveyQuestions.Where(item => trialMode && item.ShowTrialUser || (trialMode == false && item.ShowPaidUser)).ToArray();
            }
            catch (JsonReaderException)
            {
                // Malformed JSON or data that does not fit the model returns null. Other
                // exceptions propagate.
                return null;
            }
            catch (JsonSerializationException)
            {
                return null;
            }
        }
        
        private static void MergeLocalizedData(Model.Survey[] surveyQuestions, Model.Survey[] localizedSurveyQuestions)
        {
            if (HasEquivalentQuestionFormat(surveyQuestions, localizedSurveyQuestions) == false)
            {
                return;
            }

            for (var i = 0; i < surveyQuestions.Length; i++)
            {
                // Positions correspond because HasEquivalentQuestionFormat has already checked
                // each index.
                surveyQuestions[i].Question = localizedSurveyQuestions[i].Question;
                surveyQuestions[i].Answers = localizedSurveyQuestions[i].Answers;
            }
        }

        private static void MergeUserAnalyticsData(Model.Survey[] surveyQuestions, Model.Survey[] userAnalyticsData)
        {
            if (HasEquivalentQuestionFormat(surveyQuestions, userAnalyticsData) == false)
            {
                return;
            }

            for (var i = 0; i < surveyQuestions.Length; i++)
            {
                // In the analytics section, Question holds the question id and Answers holds the
                // value sent for each answer index.
                surveyQuestions[i].UserAnalyticsQuestionId = userAnalyticsData[i].Question;
                surveyQuestions[i].AnswersUserAnalytics = userAnalyticsData[i].Answers;
            }
        }

        /// <summary>
        /// Two arrays match when they have equal length and, at each index, the same Id and answer
        /// count. For example, ids a and b with three and two answers need the same in the other
        /// array.
        /// </summary>
        private static bool HasEquivalentQuestionFormat(Model.Survey[] questions1, Model.Survey[] questions2)
        {
            if (questions1 == null || questions2 == null)
            {
                return false;
            }

            if (questions1.Length != questions2.Length)
            {
                return false;
            }

            for (var i = 0; i < questions1.Length; ++i)
            {
                var idCheck = (questions1[i] == null && questions2[i] == null) ||
                              (questions1[i].Id == questions2[i].Id);
                var answersCheck = (questions1[i].Answers == null && questions2[i].Answers == null)
                                   || (questions1[i].Answers.Length == questions2[i].Answers.Length);
                if (idCheck == false || answersCheck == false)
                {
                    return false;
                }
            }

            return true;
        }
          
        private static string GetFullPath(string filename)
        {
            var dll = Assembly.GetExecutingAssembly().Location;
            var dllPath = Path.GetDirectoryName(dll);

            // Returns null when the assembly directory cannot be determined, which makes
            // LoadSurveys return null.
            return string.IsNullOrEmpty(dllPath) ? null : Path.Combine(dllPath, SurveysFolder, filename);
        }
    }
}
