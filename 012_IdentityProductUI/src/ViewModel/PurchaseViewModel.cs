/*
 * Holds the trial state that the window shows: its length, the days remaining, whether it is an
 * extended trial, and whether it has expired. IdentityViewModel reads TrialExpired and
 * IsExtendedTrial when the key page opens, to choose between the expired view and the trial-ended
 * view. ExtendTrialCommand passes the request on to the product callback.
 */
using System.Windows.Input;
using Identity.Product.UI.Impl;
using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    public sealed class PurchaseViewModel : ViewModelBase
    {
        private readonly IProductAction _callback;

        private int _trialLength;
        private int _daysRemaining;
        private bool _isExtendedTrial;

        private ICommand _extendTrialCommand;
        /// <summary>
        /// A plain property with no change notification, so bindings do not refresh when it
        /// changes.
        /// </summary>
        public bool TrialExpired { get; set; }

        public PurchaseViewModel()
        {
            // Constructor for build to quell error from design viewer.
        }

        public PurchaseViewModel(IProductAction callback)
        {
            _callback = callback;
        }

        public int TrialLength
        {
            set { SetProperty(ref _trialLength, value, nameof(TrialLength)); }
            get { return _trialLength; }
        }

        public int DaysRemaining
        {
            get { return _daysRemaining; }
            set { SetProperty(ref _daysRemaining, value, nameof(DaysRemaining)); }
        }

        /// <summary>
        /// When the trial has expired, true maps the key page's initial and prior states to
        /// TrialEndedViewState, and false maps them to ExpiredViewState.
        /// </summary>
        public bool IsExtendedTrial
        {
            get { return _isExtendedTrial; }
            set { SetProperty(ref _isExtendedTrial, value, nameof(IsExtendedTrial)); }
        }

        public ICommand ExtendTrialCommand
        {
            get
            {
                // Does nothing when no callback was supplied.
                System.Action<object> ExtendTrialAction = unused => { _callback?.ExtendTrial(); };
                return _extendTrialCommand ?? (_extendTrialCommand = new DelegateCommand(ExtendTrialAction));
            }
        }
    }
}
