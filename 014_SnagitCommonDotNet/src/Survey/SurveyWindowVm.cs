/*
 * View model for the survey dialog. ShowWindow resets the exit mode to Cancel, reloads the
 * one-click preference from the registry, clears stored answers and shows the window on the UI
 * thread. The Save, Skip and Cancel commands record an exit mode before the window closes. Save
 * and Skip also store every answer on a background task, and Save writes the capture preference as
 * well. The Closing handler reads that exit mode and TrialMode to decide whether to ask the user
 * before letting the window close. IsBusy disables the commands while a save runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WpfAnimatedGif;
using Image = System.Windows.Controls.Image;

namespace SnagitCommonDotNet.Survey
{
   public class SurveyWindowVm : ViewModelBase, ISurveyWindowVm
   {
      public enum ExitMode
      {
         Save,
         SignInToSave,
         Skip,
         Cancel
      }

      private const string BASE_URI   =  "pack://application:,,,/";
      private const string ASSET_PATH = "SnagitCommonDotNet;component/Survey/Images";

      private       bool                      _trialMode = true;
      private       bool                      _useOneClick;
      private       bool                      IsSurveyWindowForceClosing { get; set; }
      private readonly ISurveyPersistence       _surveyPersistence;
      private readonly IObsaDexIdentityWrapperController _identityWrapper;
      private readonly IRegistryConfig          _registry;
      private readonly IIPCNotifyController     _ipcNotifyController;
      private readonly IMessageBoxFactory       _messageBoxFactory;
      private  ImageAnimationController _controller;

      public SurveyWindowVm(
         ISurveyPersistence           surveyPersistence,
         IObsaDexIdentityWrapperController identityWrapper,
         IRegistryConfig              registryConfig,
         IIPCNotifyController         ipcNotifyController,
         IMessageBoxFactory           messageBoxFactory)
      {
         _surveyPersistence  = surveyPersistence;
         _identityWrapper    = identityWrapper;
         _registry           = registryConfig;
         _ipcNotifyController= ipcNotifyController;
         _messageBoxFactory  = messageBoxFactory;

         // Save and sign-in-to-save need every question answered and no save in progress. Skip and
         // cancel only need no save in progress.
         SaveCommand         = new RelayCommand<Window>(SaveAndCloseAsync, w => IsBusy == false && AllQuestionsAnswered);
         SkipCommand         = new RelayCommand<Window>(SkipAsync, w => IsBusy == false);
         CancelCommand       = new RelayCommand<Window>(Cancel, w => IsBusy == false);
         SignInToSaveCommand = new RelayCommand       (SignInAndSaveAsync, () => IsBusy == false && AllQuestionsAnswered);
      }

      private bool _isBusy = false;
      public bool IsBusy
      {
         get => _isBusy;
         set => SetProperty(ref _isBusy, value);
      }

      public bool UseOneClick
      {
         get => _useOneClick;
         set => SetProperty(ref _useOneClick, value);
      }

      public bool TrialMode
      {
         get => _trialMode;
         set => SetProperty(ref _trialMode, value);
      }

      private bool _isSignedIn = false;
      public bool IsSignedIn
      {
         get => _isSignedIn;
         set => SetProperty(ref _isSignedIn, value);
      }

      private bool _canSaveRegKeyTypeToCloud = false;
      public bool CanSaveRegKeyTypeToCloud
      {
         get => _canSaveRegKeyTypeToCloud;
         set => SetProperty(ref _canSaveRegKeyTypeToCloud, value);
      }

      /// <summary>
      /// A UITheme registry value of 0 selects the dark image set. Any other value selects the
      /// light set.
      /// </summary>
      private bool   IsDarkTheme  => _registry.GetValue(IntItem.UITheme) == 0;
      private string ThemeSuffix  => IsDarkTheme ? "dark" : "light";

      /// <summary>
      /// Each read builds a new BitmapImage from a pack URI, for example
      /// ".../Survey/Images/capture-window-dark.png" when the theme is dark.
      /// </summary>
      public ImageSource WindowPngImageSource         => new BitmapImage(new Uri(BASE_URI + ASSET_PATH + $"/capture-window-{ThemeSuffix}.png"));
      public ImageSource WindowAndWidgetPngImageSource=> new BitmapImage(new Uri(BASE_URI + ASSET_PATH + $"/capture-window-and-widget-{ThemeSuffix}.png"));
      public ImageSource WindowAndWidgetGifImageSource=> new BitmapImage(new Uri(BASE_URI + ASSET_PATH + $"/capture-window-and-widget-{ThemeSuffix}.gif"));
      
      private Model.Survey[] _surveyQuestions;

      public Model.Survey[] SurveyQuestions
      {
         get => _surveyQuestions;
         set { SetProperty(ref _surveyQuestions, value); }
      }

      /// <summary>
      /// With no question array this counts as answered. Otherwise every question must have a
      /// Selected value other than -1.
      /// </summary>
      private bool AllQuestionsAnswered => SurveyQuestions?.All(question => question.Selected != -1) ?? true;

      private ExitMode _exitMode;

      private ICommand _restartAnimationCommand;
      public ICommand RestartAnimationCommand =>
         _restartAnimationCommand ?? (_restartAnimationCommand = new RelayCommand<Image>((img) => {
            // Rewinds the GIF shown in the given Image to its first frame through its
            // WpfAnimatedGif controller.
            _controller = ImageBehavior.GetAnimationController(img);
            _controller.GotoFrame(0);
         }));

      private ICommand _enableOneClickCommand;
      public ICommand EnableOneClickCommand =>
         _enableOneClickCommand ?? (_enableOneClickCommand = new RelayCommand<bool>((enableOneClick) => {
            UseOneClick = enableOneClick;
         }));
      public ICommand SaveCommand         { get; }
      public ICommand SignInToSaveCommand { get; }
      public ICommand SkipCommand         { get; }
      public ICommand CancelCommand       { get; }

      /// <summary>
      /// Show the Survey Window
      /// </summary>
      public void ShowWindow(IntPtr parent)
      {
         // The exit mode starts at Cancel, so a close that no command started is handled as a
         // cancel.
         _exitMode = ExitMode.Cancel;
         // Sets the backing field directly, so no property-changed notification is raised here.
         _useOneClick = _registry.GetValue(BoolItem.OneClickEnabled);
         // Deletes answers stored by an earlier showing before the window opens.
         _surveyPersistence.Clear();

         // Invoke runs the delegate on the application dispatcher and waits for it, including
         // ShowDialog, to return.
         Application.Current.Dispatcher.Invoke( () =>
         {
            SurveyWindow surveyWindow = new SurveyWindow(this);
            surveyWindow.Closing += SurveyWindowOnClosing;
            // A forced close sets a flag that skips the trial confirmation prompt in the Closing
            // handler.
            surveyWindow.ClosingForced += (_, __) => { IsSurveyWindowForceClosing = true; };
            surveyWindow.ShowDialog(parent);
         });
         
      }

      private void SurveyWindowOnClosing(object sender, CancelEventArgs e)
      {
         // In trial mode the user is prompted when questions are unanswered or the window is
         // closing through cancel or skip. A forced close skips the prompt. Answering Yes cancels
         // the close. Any other answer records that the trial survey was refused.
         if (TrialMode && (!AllQuestionsAnswered || _exitMode == ExitMode.Cancel || _exitMode == ExitMode.Skip)
                       && !IsSurveyWindowForceClosing)
         {
            MessageBoxResponse response = ((IMessageBoxFactoryInterop)_messageBoxFactory).ShowMessageBox(MessageBoxType.TrialSetupCancelled, false).MessageBoxResponse;
            if (response == MessageBoxResponse.Yes)
            {
               e.Cancel = true;
            }
            else
            {
               _identityWrapper.RefuseTrialSurveyCompletion();
            }
         }
         else if (sender is Window senderWindow)
         {
            // Once the close is allowed, the handler detaches itself so it does not run again.
            senderWindow.Closing -= SurveyWindowOnClosing;
         }
      }

      private void SignInAsync()
      {
         try
         {
            // Exceptions thrown synchronously by the call are discarded.
            _identityWrapper.SignInAsync();
         }
         catch
         {
            // discard exception
         }
      }

      public void SaveResponses(bool isSkipped = false)
      {
         // Null entries are skipped. If there is no question array, nothing is saved and the
         // capture preference is left unchanged.
         var results = SurveyQuestions?.Where(x => x != null);
         if (results == null)
            return;
         
         foreach (var answer in results)
         {
            SaveSurveyAnswer(answer, isSkipped);
         }
         // Skipping leaves the registry one-click setting and the capture process untouched.
         if (!isSkipped)
         {
            SaveCapturePreference();
         }
      }

      private AnswerSaveState SaveSurveyAnswer(Model.Survey surveyQuestion, bool isSkipped)
      {
         // Each record carries the current TrialMode, and its save state stays Undefined.
         SurveyAnswer surveyAnswer = new SurveyAnswer(surveyQuestion, isSkipped, TrialMode);
         
         return _surveyPersistence.SaveAnswer(surveyAnswer);
      }

      private void SaveCapturePreference()
      {
         _registry.SetValue(BoolItem.OneClickEnabled, UseOneClick);
         
         // Tells the capture process the new one-click state as 1 or 0.
         _ipcNotifyController.SendIPCNotify(IPCNotifyProcess.processSnagItCapture, IPCNotifyWhich.ipcSetEnableOneClick, UseOneClick ? 1 : 0);
      }

      private async void SaveAndCloseAsync(Window window)
      {
         try
         {
            // Setting IsBusy disables all four commands. The finally block clears it even if
            // saving throws.
            IsBusy = true;
            // The exit mode is set before Close, so the Closing handler sees Save and lets a trial
            // user close without a prompt.
            _exitMode = ExitMode.Save;
            await Task.Run(() => SaveResponses(false));
            window?.Close();
         }
         finally
         {
            IsBusy = false;
         }
      }

      private async void SignInAndSaveAsync()
      {
         // Saves answers as not skipped, then starts sign-in. This path neither closes the window
         // nor sets IsBusy.
         _exitMode = ExitMode.SignInToSave;
         await Task.Run(() => SaveResponses());
         await Task.Run(() => SignInAsync());
      }

      private async void SkipAsync(Window window)
      {
         try
         {
            IsBusy = true;
            _exitMode = ExitMode.Skip;
            // Skipped answers are stored with IsSkipped true and no answer text.
            await Task.Run(() => SaveResponses(true));
            window?.Close();
         }
         finally
         {
            IsBusy = false;
         }
      }

      private void Cancel(Window window)
      {
         // Cancel stores nothing. The Closing handler decides whether the window actually closes.
         _exitMode = ExitMode.Cancel;
         window?.Close();
      }
   }
}
