/*
 * Keeps survey answers as a JSON list in SurveyAnswers.json under the identity cache directory.
 * Each change reads the whole list, changes it in memory and writes the whole list back, keeping
 * one entry per survey id. Path-too-long, IO, access and security exceptions are swallowed, so
 * reads fall back to an empty list and writes report false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using Newtonsoft.Json;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Survey.Utils
{
   public class LocalSettings : ILocalSettings
   {
      private string _surveyAnswerPath;
      protected string SurveyAnswersPath
      {
         private get
         {
            // The path is resolved from the dependency container on first use and then cached. The
            // protected setter lets a derived class supply a different path.
            if (_surveyAnswerPath == null)
            {
               var snagitPaths = DependencyContainer.Resolve<ISnagitPaths>();
               _surveyAnswerPath = Path.Combine(snagitPaths.IdentityCacheDirectory, @"SurveyAnswers.json");
            }

            return _surveyAnswerPath;
         }
         set => _surveyAnswerPath = value;
      }

      private IFileAccessor _fileAccessor;
      private IDirectory _directory;
      private readonly ISerializer<List<SurveyAnswer>> _serializer;
      
      public LocalSettings(IFileAccessor fileAccessor, IDirectory directory, ISerializer<List<SurveyAnswer>> serializer)
      {
         _fileAccessor = fileAccessor;
         _directory = directory;
         _serializer = serializer;
      }

      public bool SaveAnswer(SurveyAnswer answer)
      {
         var answers = GetAnswers();

         // Matches on SurveyId. A new id is appended; an existing one is replaced at the same
         // index. GetAnswers never returns null here.
         var matchingAnswer = answers?.Where(x => x.SurveyId == answer.SurveyId).FirstOrDefault();
         if (matchingAnswer == null)
         {
            // We don't have an answer for that survey yet, add it.
            answers.Add(answer);
         }
         else
         {
            // There is already an answer for that survey. Overwrite it with the new answer.
            answers[answers.IndexOf(matchingAnswer)] = answer;
         }
        
         return SaveAnswers(answers);
      }

      public AnswerSaveState GetSaveState(string surveyId)
      {
         var answers = GetAnswers();
         var matchingAnswer = answers?.Where(x => x.SurveyId == surveyId).FirstOrDefault();

         // A missing file or an unknown id gives Undefined.
         return matchingAnswer?.SaveState ?? AnswerSaveState.Undefined;
      }

      public bool SetSaveState(SurveyAnswer answer, AnswerSaveState saveState)
      {
         var answers = GetAnswers();
         var matchingAnswer = answers?.Where(x => x.SurveyId == answer.SurveyId).FirstOrDefault();
         // For an unknown id the list is still written back unchanged.
         if (matchingAnswer != null)
         {
            matchingAnswer.SaveState = saveState;
         }

         return SaveAnswers(answers);
      }

      public List<SurveyAnswer> GetAnswers()
      {
         var answers = new List<SurveyAnswer>();
         try
         {
            if (_fileAccessor.Exists(SurveyAnswersPath) == false)
            {
               return new List<SurveyAnswer>();
            }

            // A null result from the deserializer becomes an empty list. Exceptions other than the
            // four listed propagate to the caller.
            answers = _serializer.Deserialize(SurveyAnswersPath) ?? new List<SurveyAnswer>();
         }
         catch (Exception ex) when (ex is PathTooLongException || ex is IOException || ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
         {
            //swallow
         }

         return answers;
      }

      private bool SaveAnswers(List<SurveyAnswer> answers)
      {
         bool saveSuccess = false;
         try
         {
            var directoryName = _fileAccessor.GetParentDirectory(SurveyAnswersPath);
            // Returns false without writing when the parent directory is empty or cannot be
            // created.
            if (string.IsNullOrEmpty(directoryName) || !_directory.CreateDirectoryIfItDoesntExist(directoryName))
            {
               return false;
            }

            saveSuccess = _serializer.Serialize(SurveyAnswersPath, false, answers);
         }
         catch (Exception ex) when (ex is PathTooLongException || ex is IOException || ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
         { 
            //swallow
         }

         return saveSuccess;
      }

      public bool Clear()
      {
         bool success = false;
         try
         {
            // Returns what DeleteIfExists reports, or false if one of the listed exceptions is
            // thrown.
            success = _fileAccessor.DeleteIfExists(SurveyAnswersPath);
         }
         catch (Exception ex) when (ex is PathTooLongException || ex is IOException
                                                              || ex is UnauthorizedAccessException || ex
                                                                 is System.Security.SecurityException)
         {
         }

         return success;
      }
   }
}
