using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
   public class ButtonVm : ViewModelBase
   {
      private string _text;

      private bool _isDefault;

      private bool _isCancel;

      private ICommand _clickCommand;

      private object _commandParam;

      public string Text
      {
         get { return _text; }
         set { SetProperty(ref _text, value); }
      }

      public bool IsDefault
      {
         get { return _isDefault; }
         set { SetProperty(ref _isDefault, value); }
      }

      public bool IsCancel
      {
         get { return _isCancel; }
         set { SetProperty(ref _isCancel, value); }
      }

      public ICommand ClickedCommand
      {
         get { return _clickCommand; }
         set { SetProperty(ref _clickCommand, value); }
      }

      public object ClickedCommandParam
      {
         get { return _commandParam; }
         set { SetProperty(ref _commandParam, value); }
      }
   }


   /// <summary>
   /// Event arguments for the custom message box.  This class allows responders to the "ButtonClickedEvent"
   /// to prevent the message box from closing.  This can be used in situations where the button clicked
   /// requires the user to "Agree" or similar.
   /// </summary>
   public class CustomMessageBoxEventArgs : System.EventArgs
   {
      /// <summary>
      /// The id of the button clicked
      /// </summary>
      public uint ButtonId;

      /// <summary>
      /// Boolean indicating whether the dialog should close
      /// </summary>
      public bool Close;
   }

   public class CustomMessageBoxVm : ViewModelBase
   {
      private string _title;

      private string _boldMessage;

      private string _message;

      private ImageSource _bannerImage;

      private CustomMessageBoxIconType _iconType;

      private bool _enableDontShowAgain;

      private bool _dontShowAgainChecked;

      /// <summary>
      /// Command to navigate to Url inside the BoldMessage.
      /// </summary>
      private ICommand _navigateToUrlCommand;


      public string Title
      {
         get { return _title; }
         set { SetProperty(ref _title, value); }
      }

      public string BoldMessage
      {
         get { return _boldMessage; }
         set { SetProperty(ref _boldMessage, value); }
      }

      public string Message
      {
         get { return _message; }
         set { SetProperty(ref _message, value); }
      }

      public ImageSource BannerImage
      {
         get { return _bannerImage; }
         set { SetProperty(ref _bannerImage, value); }
      }

      public CustomMessageBoxIconType IconType
      {
         get { return _iconType; }
         set { SetProperty(ref _iconType, value); }
      }

      public bool EnableDontShowAgainCheck
      {
         get { return _enableDontShowAgain; }
         set { SetProperty(ref _enableDontShowAgain, value); }
      }

      public bool DontShowAgainChecked
      {
         get { return _dontShowAgainChecked; }
         set { SetProperty(ref _dontShowAgainChecked, value); }
      }

      public ICommand NavigateToUrlCommand
      {
         get { return _navigateToUrlCommand; }
         set { SetProperty(ref _navigateToUrlCommand, value); }
      }

      public ObservableCollection<ButtonVm> Buttons { get; } = new ObservableCollection<ButtonVm>();

      public ObservableCollection<ButtonVm> LeftButtons { get; } = new ObservableCollection<ButtonVm>();
   }
}
