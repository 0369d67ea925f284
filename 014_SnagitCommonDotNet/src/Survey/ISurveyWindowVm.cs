/*
 * View model for the survey window: mode and sign-in flags, the survey questions, commands to
 * save, sign in to save, and skip, and ShowWindow with a native parent handle. SaveResponses with
 * no argument records answers as not skipped.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey
{
    public interface ISurveyWindowVm
    {
        bool UseOneClick { get; set; }
        bool TrialMode { get; set; }
        bool IsSignedIn { get; set; }
        bool CanSaveRegKeyTypeToCloud { get; set; }
        Model.Survey[] SurveyQuestions { get; set; }

        ICommand SaveCommand { get; }
        ICommand SignInToSaveCommand { get; }
        ICommand SkipCommand { get; }

        void ShowWindow(IntPtr parent);
        void SaveResponses(bool isSkipped = false);
    }
}
