using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using SupportTool.Internet;

namespace SupportTool.Main
{
    /// <summary>
    /// Enum states that the UploadView ViewModel
    /// can be in
    /// </summary>
    public enum UploadingState
    {
        Preparing,
        Transmitting,
        Success,
        Cancelling,
        Cancelled
    };

    internal class UploadViewModel : ViewModelBase
    {
        private CancellationTokenSource _cancellationTokenSource;

        private const int _maxAnyRetry = 1;
        private const int _maxInternetRetry = 0;
        private ISender _sender;
        private string _progressHeaderText;
        private string _progressMessageText;
        private bool _processRunning;
        private bool _processCancelled;
        private readonly IManager _manager;
        private readonly bool _allowRemoteSend;

        public string ProgressHeaderText
        {
            get => _progressHeaderText;
            set => SetProperty(ref _progressHeaderText, value);
        }

        public string ProgressMessageText
        {
            get => _progressMessageText;
            set => SetProperty(ref _progressMessageText, value);
        }

        public bool ProcessRunning
        {
            get => _processRunning;
            set => SetProperty(ref _processRunning, value);
        }

        // This field will be used to determine how the progress bar and dialog close are to be handled
        // when cancel is used  
        public bool ProcessCancelled
        {
            get => _processCancelled;
            set => SetProperty(ref _processCancelled, value);
        }

        public UploadViewModel(IManager manager, bool allowRemoteSend)
        {
            _processRunning = true;
            _manager = manager;
            _allowRemoteSend = allowRemoteSend;

            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource?.Token.Register(CancelNotification);

            BeginUpload();
        }

        ~UploadViewModel()
        {
            
        }

        private void CancelNotification()
        {
            Console.WriteLine("CancelNotification Triggered, process will cancel.");
        }

        private async void BeginUpload()
        {
            var completionSource = new TaskCompletionSource<object>();
            _cancellationTokenSource?.Token.Register(() =>
                                                   completionSource.TrySetCanceled());

            var fileProcessor = Task.Run(() => { ProcessFiles(); }, _cancellationTokenSource.Token);

            // This task will be canceled if the cancellation token is activated.
            try
            {
                await fileProcessor;
            }
            catch (Exception) when (ProcessCancelled)
            {
                // Cancelled before the task began, or a step failed after cancel: the housekeeping below runs.
            }
            catch (Exception)
            {
                // A step failed: end the run so the window can close.
                ProcessRunning = false;
                _manager.CleanUp();
            }

            // After we wait for the file processor to complete, check for cancellation and 
            // do housekeeping if our work was cancelled. Note that the housekeeping here 
            // lies outside of the file processorregion.
            if (ProcessCancelled)
            {
                ProcessRunning = false;
                _manager.CleanUp();
                DisposeCancellationToken(); 
                UpdateStatusMessage(UploadingState.Cancelled);
            }
        }

        /// <summary>
        /// Does the work of processing files for analysis. Since this method
        /// can be long-running we will check the cancellation object at
        /// regular intervals.
        /// </summary>
        private void ProcessFiles()
        {
            var operations = new List<Action>
            {
                { () => UpdateStatusMessage(UploadingState.Preparing)},
                { () => _manager.CreateTempWorkspace() },
                { () => _manager.CollectFiles() },
                { () => _manager.ZipWorkspace() },
                { SendWithRetry },
                { () => _manager.CleanUp() },
                { () => UpdateStatusMessage(UploadingState.Success)},
            };

            // Looping through the list and checking the system level cancellation token on 
            // each iteration turned out to provide the best balance of responsiveness without
            // over complicating the code. 
            foreach (var operation in operations)
            {
                if (_cancellationTokenSource.Token.IsCancellationRequested)
                    return;

                operation();
            }

            DisposeCancellationToken();
            ProcessRunning = false;
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(() =>
                {
                    ProcessCancelled = true;
                    _cancellationTokenSource?.Cancel();
                    UpdateStatusMessage(UploadingState.Cancelling);
                }));
            }
        }

        private RelayCommand _cancelCommand;

        public RelayCommand<CancelEventArgs> WindowClosing
        {
            get
            {
                return _windowClosing ?? (_windowClosing = new RelayCommand<CancelEventArgs>((e) =>
                    {
                        // Set to true by default. If the window can close, set that property later.
                        e.Cancel = true;

                        if (ProcessRunning && !ProcessCancelled)
                        {
                            ProcessCancelled = true;
                            _cancellationTokenSource?.Cancel();
                            UpdateStatusMessage(UploadingState.Cancelling);
                            return;
                        }

                        if(!ProcessRunning)
                            e.Cancel = false;
                    }));
            }
        }

        private RelayCommand<CancelEventArgs> _windowClosing;

        private void SendWithRetry()
        {
            var sendResult = SendResult.Fail;

            for (var attempt = 0; sendResult == SendResult.Fail && attempt <= _maxAnyRetry && !_cancellationTokenSource.Token.IsCancellationRequested; attempt++)
            {
                if (_allowRemoteSend && attempt <= _maxInternetRetry)
                    _sender = new Sender(_manager.TicketId, _manager.Email, _cancellationTokenSource.Token);
                else
                    _sender = new SendToDesktop(_manager.TicketId, _manager.Email);

                UpdateStatusMessage(UploadingState.Transmitting);

                sendResult = _manager.SendFiles(_sender);
            }
        }

        private void UpdateStatusMessage(UploadingState state)
        {
            switch (state)
            {
                case UploadingState.Preparing:
                    ProgressHeaderText = Resources.PreparingHeader;
                    ProgressMessageText = Resources.PreparingMessage;
                    break;
                case UploadingState.Transmitting:
                case UploadingState.Success:
                    ProgressHeaderText = _sender?.StatusHeader;
                    ProgressMessageText = _sender?.StatusMessage;
                    break;
                case UploadingState.Cancelling:
                    ProgressHeaderText = Resources.CancellingHeader;
                    ProgressMessageText = Resources.CancellingMessage;
                    break;
                case UploadingState.Cancelled:
                    ProgressHeaderText = Resources.CancelledHeader;
                    ProgressMessageText = Resources.CancelledMessage;
                    break;
            }
        }

        /// <summary>
        /// Cleans up the CancellationTokenSource object that we have been using.
        /// </summary>
        private void DisposeCancellationToken()
        {
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }
    }
}
