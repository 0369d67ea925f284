/*
 * Holds the observable state of the sharing area: which document kinds it targets, the document
 * being output, preset visibility, the active output's icon and the progress flags. Each property
 * raises change notification through SetProperty. Outputter writes the progress fields when a
 * share starts, on each report and when it finishes. It reads OutputInProgress and CanCancelOutput
 * to decide whether progress reports and cancellation apply.
 */
using System.Windows.Media.Imaging;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    public class SharingStateViewModel : ViewModelBase, ISharingStateInterop
    {
        #region Public Properties

        /// <summary>
        /// This is what document types, image or video, that the sharing page will output.
        /// </summary>
        public DocumentShareType CurrentDocumentShareType
        {
            get => _currentDocumentShareType;
            set
            {
                // Command availability is requeried only when SetProperty reports a change, so
                // assigning the same share type again triggers nothing.
                if (SetProperty(ref _currentDocumentShareType, value))
                {
                    System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                }
            }
        }
        private DocumentShareType _currentDocumentShareType;
        public string VideoDocumentBeingOutput
        {
            get => _videoDocumentBeingOutput;
            set => SetProperty(ref _videoDocumentBeingOutput, value);
        }
        private string _videoDocumentBeingOutput;

        public bool FinishPresetVisible
        {
            get => _finishPresetVisible;
            set => SetProperty(ref _finishPresetVisible, value);
        }
        private bool _finishPresetVisible;

        public BitmapSource ActiveOutputIcon
        {
            get => _activeOutputIcon;
            set => SetProperty(ref _activeOutputIcon, value);
        }
        private BitmapSource _activeOutputIcon;

        /// <summary>
        /// Set by Outputter to true when the running output cannot report progress.
        /// </summary>
        public bool ProgressIsIndeterminate
        {
            get => _progressIsIndeterminate;
            set => SetProperty(ref _progressIsIndeterminate, value);
        }
        private bool _progressIsIndeterminate;

        /// <summary>
        /// Cleared by Outputter when a share finishes; while it is false, ReportOutputProgress
        /// ignores reports and CancelOutput does nothing.
        /// </summary>
        public bool OutputInProgress
        {
            get => _outputInProgress;
            set => SetProperty(ref _outputInProgress, value);
        }
        private bool _outputInProgress;

        /// <summary>
        /// Reset to 0 when a share starts, then set to each value the output reports while
        /// OutputInProgress is true.
        /// </summary>
        public double OutputProgress
        {
            get => _outputProgress;
            set => SetProperty(ref _outputProgress, value);
        }
        private double _outputProgress;

        /// <summary>
        /// Copied from the running output's CanCancel when a share starts; CancelOutput requires it
        /// to be true.
        /// </summary>
        public bool CanCancelOutput
        {
            get => _canCancelOutput;
            set => SetProperty(ref _canCancelOutput, value);
        }
        private bool _canCancelOutput;
        #endregion
    }
}
