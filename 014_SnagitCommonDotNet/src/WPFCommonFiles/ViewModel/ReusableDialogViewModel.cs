/*
 * Shared state and commands behind ReusableDialog and its content: header text, minimum sizes,
 * footer buttons and checkbox, window chrome flags, blur, taskbar progress and the dialog result.
 * Each of the three footer commands sets DialogResult and records the pressed button in
 * ButtonClicked, which ReusableDialog reads after ShowDialog returns. Subclasses change behavior
 * by overriding the virtual button handlers, PrimaryButtonCanClick and ShowHelp.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;
using WPFCommonControls.MessageDialog;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public class ReusableDialogViewModel : ViewModelBase
    {
        #region Constructors
        /// <summary>
        /// Empty, so every setting starts from the field initializers below.
        /// </summary>
        public ReusableDialogViewModel()
        {

        }
        #endregion Constructors

        #region  Dialog Result  Control

        /// <summary>
        /// Set to true by the primary handler and to false by the secondary and third handlers.
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResult
        {
            get => _dialogResult;
            set => SetProperty(ref _dialogResult, value);
        }

        /// <summary>
        /// ReusableDialogContent.ShowTipAgain returns the inverse of this value.
        /// </summary>
        bool _CheckBoxChecked;
        public bool CheckBoxChecked
        {
            get => _CheckBoxChecked;
            set => SetProperty(ref _CheckBoxChecked, value);
        }
        #endregion Dialog Result Control


        #region Common Header Control Variables
        string _HeaderText = "Snagit";
        public string HeaderText
        {
            get => _HeaderText;
            set => SetProperty(ref _HeaderText, value);
        }
        double _MinimumWidth = 300;
        public double MinimumWidth
        {
            get => _MinimumWidth;
            set => SetProperty(ref _MinimumWidth, value);
        }

        double _MinimumHeight = 100;
        public double MinimumHeight
        {
            get => _MinimumHeight;
            set => SetProperty(ref _MinimumHeight, value);
        }
        #endregion  Common Header Control Variables

        #region Footer Control Vriables
        Thickness _margin = new Thickness(0, 0, 0, 0);
        public Thickness Margin
        {
            get => _margin;
            set => SetProperty(ref _margin, value);
        }
        double _minimumButtonWidth = 72;
        public double MinimumButtonWidth
        {
            get => _minimumButtonWidth;
            set => SetProperty(ref _minimumButtonWidth, value);
        }

        bool _shouldShowFooter = true;
        public bool ShouldShowFooter
        {
            get => _shouldShowFooter;
            set => SetProperty(ref _shouldShowFooter, value);
        }
        /// <summary>
        /// The checkbox text is shown only when ShowCheckbox is set, which is off by default.
        /// </summary>
        string _CheckboxText;

        public string CheckboxText
        {
            get => _CheckboxText;
            set => SetProperty(ref _CheckboxText, value);
        }

        bool _ShowCheckbox;
        public bool ShowCheckbox
        {
            get => _ShowCheckbox;
            set => SetProperty(ref _ShowCheckbox, value);
        }

        bool _ShowHelpButton;

        public bool ShowHelpButton
        {
            get => _ShowHelpButton;
            set => SetProperty(ref _ShowHelpButton, value);
        }

        /// <summary>
        /// By default the primary and secondary buttons show, while the third button is hidden and
        /// has empty text.
        /// </summary>
        bool _ShowPrimaryActionButton = true;

        public bool ShowPrimaryActionButton
        {
            get => _ShowPrimaryActionButton;
            set => SetProperty(ref _ShowPrimaryActionButton, value);
        }
        bool _ShowSecondaryActionButton = true;

        public bool ShowSecondaryActionButton
        {
            get => _ShowSecondaryActionButton;
            set => SetProperty(ref _ShowSecondaryActionButton, value);
        }

        bool _ShowThirdActionButton;

        public bool ShowThirdActionButton
        {
            get => _ShowThirdActionButton;
            set => SetProperty(ref _ShowThirdActionButton, value);
        }

        bool _ShowWindowMinimizeButton;

        public bool ShowWindowMinimizeButton
        {
            get => _ShowWindowMinimizeButton;
            set => SetProperty(ref _ShowWindowMinimizeButton, value);
        }

        bool _ShowWindowCloseButton = true;
        public bool ShowWindowCloseButton
        {
            get => _ShowWindowCloseButton;
            // Hiding the close button also disables Escape, and showing it re-enables Escape, but
            // only on an actual change. Setting true while it is already true leaves a manually
            // disabled Escape off. To keep Escape off with the button visible, set EnableEscapeKey
            // after this property.
            set
            {
                if (_ShowWindowCloseButton == value)
                {
                    return;
                }

                _ShowWindowCloseButton = value;
                EnableEscapeKey = value;
                OnPropertyChanged(nameof(ShowWindowCloseButton));
            }
        }

        bool _EnableEscapeKey = true;
        /// <summary>
        /// Raises no change notification; ReusableDialog reads it on each key press, so new values
        /// still take effect.
        /// </summary>
        public bool EnableEscapeKey
        {
            get => _EnableEscapeKey;
            set
            {
                if (_EnableEscapeKey == value)
                {
                    return;
                }
                _EnableEscapeKey = value;
            }
        }

        /// <summary>
        /// Primary and secondary labels default to the OK and Cancel resource strings.
        /// </summary>
        string _PrimaryButtonText = SnagitCommonDotNetRes.Resources.Ok;
        public string PrimaryButtonText
        {
            get => _PrimaryButtonText;
            set => SetProperty(ref _PrimaryButtonText, value);
        }

        string _SecondaryButtonText = SnagitCommonDotNetRes.Resources.Cancel;
        public string SecondaryButtonText
        {
            get => _SecondaryButtonText;
            set => SetProperty(ref _SecondaryButtonText, value);
        }

        string _ThirdButtonText = string.Empty;

        public string ThirdButtonText
        {
            get => _ThirdButtonText;
            set => SetProperty(ref _ThirdButtonText, value);
        }
        #endregion  Footer Control Vriables

        #region Style Variables
        /// <summary>
        /// When unset, this holds the enum's zero value, ResizeMode.NoResize.
        /// </summary>
        ResizeMode _Resizeable;
        public ResizeMode Resizeable
        {
            get => _Resizeable;
            set => SetProperty(ref _Resizeable, value);
        }

        double _BlurRadiusAmount = 15;
        public double BlurRadiusAmount
        {
            get => _BlurRadiusAmount;
            set
            {
                // BlurRadiusThickness is derived, so it is announced only when SetProperty reports
                // a change.
                if (SetProperty(ref _BlurRadiusAmount, value))
                {
                    OnPropertyChanged(nameof(BlurRadiusThickness));
                }
            }
        }

        /// <summary>
        /// Uniform thickness from the blur radius; for example, 15 gives 15 on all four sides.
        /// </summary>
        public Thickness BlurRadiusThickness
        {
            get => new Thickness(BlurRadiusAmount);
        }
        #endregion Style

        #region Fake enums in view model
        /// <summary>
        /// Plain auto-property with no notification; ReusableDialog reads it after the dialog
        /// closes.
        /// </summary>
        public ReusableDialogButtonType ButtonClicked { get; set; }

        private ICommand _HelpCommand;
        /// <summary>
        /// Created on first access and cached. It is always executable and runs ShowHelp, which
        /// does nothing unless overridden.
        /// </summary>
        public ICommand HelpCommand => _HelpCommand ?? (_HelpCommand = new RelayCommand(() => ShowHelp(), () => true));

        protected virtual void ShowHelp()
        {
        }

        private ICommand _primaryButtonCommand;
        /// <summary>
        /// Its enabled state comes from PrimaryButtonCanClick, which subclasses can override to
        /// disable the button.
        /// </summary>
        public ICommand PrimaryButtonCommand => _primaryButtonCommand ?? (_primaryButtonCommand = new RelayCommand(PrimaryButtonHandler, PrimaryButtonCanClick));

        protected virtual bool PrimaryButtonCanClick()
        {
            return true;
        }
        /// <summary>
        /// An override that skips the base call leaves DialogResult and ButtonClicked unchanged, so
        /// ShowReusableDialog would report the earlier or default button.
        /// </summary>
        protected virtual void PrimaryButtonHandler()
        {
            DialogResult = true;
            ButtonClicked = ReusableDialogButtonType.PrimaryButton;
        }

        private ICommand _secondaryButtonCommand;
        public ICommand SecondaryButtonCommand => _secondaryButtonCommand ?? (_secondaryButtonCommand = new RelayCommand(SecondaryButtonHandler, () => true));

        protected virtual void SecondaryButtonHandler()
        {
            DialogResult = false;
            ButtonClicked = ReusableDialogButtonType.SecondaryButton;
        }

        private ICommand _thirdButtonCommand;
        public ICommand ThirdButtonCommand => _thirdButtonCommand ?? (_thirdButtonCommand = new RelayCommand(ThirdButtonHandler, () => true));

        /// <summary>
        /// Gives the same false result as the secondary button; only ButtonClicked tells the two
        /// apart.
        /// </summary>
        protected virtual void ThirdButtonHandler()
        {
            DialogResult = false;
            ButtonClicked = ReusableDialogButtonType.ThirdButton;
        }

        #endregion Fake enums in view model

        #region Taskbar State

        /// <summary>
        /// Values for a taskbar progress indicator; TaskbarItemInfo expects progress from 0.0 to
        /// 1.0.
        /// </summary>
        TaskbarItemProgressState _taskbarState;
        public TaskbarItemProgressState TaskbarState
        {
            get => _taskbarState;
            set => SetProperty(ref _taskbarState, value);
        }

        double _taskbarProgress;
        public double TaskbarProgress
        {
            get => _taskbarProgress;
            set => SetProperty(ref _taskbarProgress, value);
        }
        #endregion Taskbar State
        #region Design Time
        /// <summary>
        /// ReusableDialog.SetHeightForContent does not read this value; it adds its own 60 for the
        /// footer.
        /// </summary>
        double _footerHeight = 24;
        public double FooterHeight
        {
            get => _footerHeight;
            set => SetProperty(ref _footerHeight, value);
        }

        double _fontSize = 12;
        public double FontSize
        {
            get => _fontSize;
            set => SetProperty(ref _fontSize, value);
        }
        #endregion Design Time
    }
}
