using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Win32;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
   /// <summary>
   /// Interaction logic for CustomMessageBox.xaml
   /// </summary>
   public partial class CustomMessageBox
   {
      /// <summary>
      /// Delegate declaration for the ButtonSelected event.  The "sender" argument is the <see cref="CustomMessageBox"/>
      /// </summary>
      /// <param name="sender">The object that sent this event</param>
      /// <param name="e">The message box event args for this event</param>
      public delegate void ButtonSelectedDelegate(object sender, CustomMessageBoxEventArgs e);

      /// <summary>
      /// Event that occurs when a button is clicked on the message box.  The message prevent the message box from closing
      /// by setting the "Close" property on the <see cref="CustomMessageBoxEventArgs"/> to false.  This can be used in situations
      /// where the button clicked requires the user to "Agree" or something similar.
      /// </summary>
      public event ButtonSelectedDelegate ButtonSelected;

      /// <summary>
      /// Returns the ViewModel backing this VIew
      /// </summary>
      protected readonly CustomMessageBoxVm ViewModel;

      /// <summary>
      /// ID of button on parent window clicked
      /// </summary>
      private uint _response = uint.MaxValue; //invalid to start;

      /// <summary>
      ///   Initializes a new instance of the <see cref="CustomMessageBox" /> class.
      /// </summary>
      /// <param name="message">Body message for message box</param>
      /// <param name="title">Title of message box</param>
      /// <param name="boldMessage">Optional bolded message (hyperlinked if within curly braces) for message box</param>
      /// <param name="iconType">Type of icon (border) to show around <paramref name="bannerImage" /></param>
      /// <param name="bannerImage">Icon to display inside message box</param>
      public CustomMessageBox(string message, string title, string boldMessage = null,
         CustomMessageBoxIconType iconType = CustomMessageBoxIconType.None, Icon bannerImage = null)
      {
         InitializeComponent();

         DataContext = ViewModel = new CustomMessageBoxVm();

         ViewModel.Title = title;
         ViewModel.BoldMessage = boldMessage;
         ViewModel.Message = message;

         if (iconType != CustomMessageBoxIconType.None)
         {
            ViewModel.IconType = iconType;
            var template = $"Dialog{iconType}Graphic";
            if (FindResource(template) is ControlTemplate iconTemplate)
            {
               IconControl.Template = iconTemplate;
               IconControl.Visibility = Visibility.Visible;
            }
         }

         if (bannerImage != null)
         {
            var bitmap = bannerImage.ToBitmap();
            var hBitmap = bitmap.GetHbitmap();
            ViewModel.BannerImage = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            GDI32.DeleteObject(hBitmap);
            bitmap.Dispose();
         }
      }

      /// <summary>
      /// Add a button to the message box
      /// </summary>
      /// <param name="text">Text to show on button</param>
      /// <param name="id">Id of button (this is what parent window uses to indentify button)</param>
      /// <param name="isCancel">True if this is the escape button (default button for escape key)</param>
      /// <param name="isDefault">True if this is the enter button (default button for enter key or space key)</param>
      public void AddButton(string text, uint id, bool isCancel, bool isDefault)
      {
         ViewModel.Buttons.Add(CreateButtonVm(text, id, isCancel, isDefault));
      }

      public void AddLeftButton(string text, uint id, bool isCancel, bool isDefault)
      {
         ViewModel.LeftButtons.Add(CreateButtonVm(text, id, isCancel, isDefault));
      }

      private ButtonVm CreateButtonVm(string text, uint id, bool isCancel, bool isDefault)
      {
         return new ButtonVm
         {
            Text = text,
            IsCancel = isCancel,
            IsDefault = isDefault,
            ClickedCommand = new RelayCommand(() =>
            {
               var args = new CustomMessageBoxEventArgs()
               {
                  ButtonId = id,
                  Close = true
               };
               ButtonSelected?.Invoke(this, args);

               if (args.Close)
               {
                  _response = id;

                  DialogResult = true;
                  Close();
               }
            })
         };
      }

      /// <summary>
      ///   Shows message box
      /// </summary>
      /// <returns>ID of button user clicked, default to Id of cancel button if user hits escape key</returns>
      public new uint ShowDialog()
      {
         var window = DependencyContainer.Resolve<IParentWindowWrapper>();

         if (this.ShowDialog(window.Handle) == true)
         {
            return _response;
         }
         return 0;
      }

      /// <summary>
      /// Display DontShowAgain check box in the lower left corner of the dialog.  If the check box is displayed
      /// the message box can be closed either by clicking on the buttons or by selecting X in the upper right corner.
      /// </summary>
      public bool EnableDontShowAgainCheck
      {
         get => ViewModel.EnableDontShowAgainCheck;
         set => ViewModel.EnableDontShowAgainCheck = value;
      }

      /// <summary>
      /// Set check box checked.
      /// </summary>
      public bool DontShowAgainChecked
      {
         get => ViewModel.DontShowAgainChecked;
         set => ViewModel.DontShowAgainChecked = value;
      }

      /// <summary>
      /// Command to redirect inside the Bold Message that contains the URL.
      /// </summary>
      public ICommand RedirectCommmand
      {
         get => ViewModel.NavigateToUrlCommand;
         set => ViewModel.NavigateToUrlCommand = value;
      }
   }
}
