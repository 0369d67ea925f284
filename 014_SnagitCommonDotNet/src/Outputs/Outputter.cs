/*
 * Runs one share operation: it resolves an output, prepares it, runs it in the threading mode the
 * output asks for, and then deletes temporary files, shows the result and resets progress.
 * Progress state flows into the shared SharingStateViewModel and the Windows taskbar. A
 * CancellationTokenSource created in StartOutputProgress is handed to the output and cancelled by
 * CancelOutput. The output calls back into ReportOutputProgress while it runs, because this class
 * passes itself as the listener. Each normal return from OutputAsync after PreventSleep pairs
 * FinishOutputProgress with AllowSleep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.IO;
using SnagitCommonDotNetRes;
using Microsoft.WindowsAPICodePack.Taskbar;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.Outputs
{
    public class Outputter : IOutputter, IOutputterInterop, IOutputListener, IDisposable
    {
        private readonly IOutputController _controller;
        private readonly SharingStateViewModel _sharingState;
        private readonly IShareHistory _shareHistory;
        private readonly IToaster _toaster;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IFileAccessor _fileAccessor;
        private readonly ITaskbarManager _taskbarManager;
        private readonly IGalsaNex _solvofenOutputUtils;
        private readonly IPowerOptions _powerOptions;

        /// <summary>
        /// Guards _forceFileCleanup, so a request set by ForceCleanupAfterOutput cannot interleave
        /// with the read-and-clear at the end of OutputAsync.
        /// </summary>
        private readonly object _forceFileCleanupLock = new object();
        /// <summary>
        /// Replaced by a new source in each StartOutputProgress; it is null until the first output
        /// starts, which CancelOutput and Dispose check for.
        /// </summary>
        private CancellationTokenSource _cancelTokenForOutput;
        /// <summary>
        /// One-shot flag: set by ForceCleanupAfterOutput, then consumed and reset after the next
        /// output finishes.
        /// </summary>
        private bool _forceFileCleanup;

        public Outputter(
            IOutputController controller, 
            SharingStateViewModel sharingState, 
            IShareHistory shareHistory, 
            IToaster toaster,
            IMessageBoxFactory messageBoxFactory,
            IFileAccessor fileAccessor,
            ITaskbarManager taskbarManager,
            IGalsaNex solvofenOutputUtils,
            IPowerOptions powerOptions)
        {
            _controller = controller;
            _sharingState = sharingState;
            _shareHistory = shareHistory;
            _toaster = toaster;
            _messageBoxFactory = messageBoxFactory;
            _fileAccessor = fileAccessor;
            _taskbarManager = taskbarManager;
            _solvofenOutputUtils = solvofenOutputUtils;
            _powerOptions = powerOptions;
        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Repeated calls do nothing once disposedValue is set; only the disposing path touches the
        /// token source.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // dispose managed state (managed objects).
                    if (_cancelTokenForOutput != null)
                    {
                        _cancelTokenForOutput.Dispose();
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// Reads the output's name and capabilities first. If any of these reads throws, the method
        /// returns before touching sleep or progress state, so nothing needs undoing.
        /// </summary>
        public async Task OutputAsync(ObsaDexOutput output, DocumentInfo docInfo)
        {
            string name;
            bool canReportProgress;
            bool canCancel;
            OutputThreadingMode threadingMode;
            try
            {
                name = output.Name;
                canReportProgress = output.CanReportProgress;
                canCancel = output.CanCancel;
                threadingMode = output.ThreadingMode;
            }
            catch
            {
                return;
            }

            // Sleep stays blocked for the whole share; each later return in this method calls
            // AllowSleep to release it.
            _powerOptions.PreventSleep();

            // A screencast output whose preparation the controller refuses, or a missing document,
            // ends here; FinishOutputProgress tolerates the null docInfo.
            if ((output.PluginId == OutputIds.ScreencastId && !_controller.PrepareScreencast()) || docInfo == null)
            {
                FinishOutputProgress(docInfo);
                _powerOptions.AllowSleep();
                return;
            }

            // The metadata kind depends on the document's image, animated GIF and video flags.
            var fileInfo = GetFileMetadata(docInfo);
            var icon = _solvofenOutputUtils.GetIconForOutput(output);

            _sharingState.ActiveOutputIcon = icon;
            // Creates the fresh cancellation source that the TryOutput calls below read, so this
            // must run before the switch.
            StartOutputProgress(canReportProgress, canCancel);
            _controller.TrackOutput(output.PluginId);

            // Stays default if threadingMode matches none of the three cases below.
            OutputResultInfo result = default(OutputResultInfo);

            // The output is given the document name to prepare with; a false result ends the share
            // without running the output, and progress and sleep are reset.
            if (!await output.TryPrepareOutputAsync(docInfo.DocumentName))
            {
                FinishOutputProgress(docInfo);
                _powerOptions.AllowSleep();
                return;
            }
            switch (threadingMode)
            {
                // Runs the output synchronously on the calling thread and keeps the first result
                // of the single-file list.
                case OutputThreadingMode.Foreground:
                    {
                        result = output.TryOutput(new List<FileMetadata> { fileInfo }, this, _cancelTokenForOutput.Token).FirstOrDefault();
                    }
                    break;
                case OutputThreadingMode.SingleBackgroundThread:
                    {
                        Thread thread = new Thread(() => //Plugin has specified that it doesn't support running on anything but an STA thread.
                        {
                            result = output.TryOutput(new List<FileMetadata> { fileInfo }, this, _cancelTokenForOutput.Token).FirstOrDefault(); //Some plugin outputs are not thread-safe, so just fire off the entire generation as a whole to run outside the main UI thread.
                        });

                        // The apartment state must be set before Start; setting it on a running
                        // thread throws.
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        void blockingInvoke() => thread.Join(); //Kick this off as a task so the UI does not block while the plugin is running.
                        await Task.Factory.StartNew(blockingInvoke); //Not awaiting this would cause the Outputter class to disposed while we are running in the background.
                    }
                    break;
                case OutputThreadingMode.ThreadPool:
                    {
                        // The output runs its own asynchronous work; only the first result is kept
                        // because one file was passed.
                        IEnumerable<OutputResultInfo> outputs = await output.TryOutputAsync(new List<FileMetadata> { fileInfo }, this, _cancelTokenForOutput.Token);
                        result = outputs.FirstOrDefault();
                    }
                    break;
            }

            // Deletion waits until the output has finished with the file. It happens when the
            // document asks for cleanup or when ForceCleanupAfterOutput was called, and the force
            // flag is cleared so it applies to one share only.
            lock (_forceFileCleanupLock)
            {
                if (docInfo.ShouldCleanupFile || _forceFileCleanup)
                {
                    _fileAccessor.DeleteIfExists(docInfo.FilePath);
                    _forceFileCleanup = false;
                }
            }

            // Must run before FinishOutputProgress, which deletes the thumbnail handle that is
            // passed to AddShareEvent here.
            DisplayOutputResult(docInfo, name, icon, result);

            FinishOutputProgress(docInfo);
            _powerOptions.AllowSleep();
        }

        /// <summary>
        /// On success, any clipboard data goes on the clipboard, a share-history entry is added
        /// when there is an output location, and a toast appears when there is a message. On
        /// failure, only an error message box appears, and only if a message is given. Any other
        /// result shows nothing.
        /// </summary>
        private void DisplayOutputResult(DocumentInfo docInfo, string name, BitmapSource icon, OutputResultInfo result)
        {
            if (result.Result == OutputResult.Succeeded)
            {
                //Always put the data on the clipboard if the plugin is returning data.
                if (result.ClipboardData != null)
                {
                    // The reason this is 200 milliseconds, there are a couple of apps that still do not work with data on the clipboard and do crap with it.
                    Clipboard.SetDataObject(result.ClipboardData, true, 2, 200);
                }

                if (!string.IsNullOrEmpty(result.OutputLocation))
                {
                    _shareHistory.AddShareEvent(docInfo.DocumentName, name, result.OutputLocation, docInfo.ThumbnailHandle);
                }

                if (!string.IsNullOrEmpty(result.Message))
                {
                    _toaster.ShowToaster(name, result.Message, icon, result.OutputLocation, result.OpenOutputDestinationAction);
                }
            }
            else if (result.Result == OutputResult.Failed)
            {
                if (!string.IsNullOrEmpty(result.Message))
                {
                    _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.PluginOutputError, result.Message);
                }
            }
        }

        public void OutputAsync(string id, DocumentInfo docInfo)
        {
            // Picks the first module with a matching Id. If none matches, output is null and the
            // async overload returns early when its read of Name throws.
            var output = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<Resolver.IThreadSafeFeatureProvider>().GetModules<ObsaDexOutput>().FirstOrDefault(x => x.Id == id);
            // The task is discarded, so the caller returns at once and exceptions thrown after the
            // first await are not observed here.
            _ = OutputAsync(output, docInfo);
        }

        public void ForceCleanupAfterOutput()
        {
            lock (_forceFileCleanupLock)
            {
                _forceFileCleanup = true;
            }
        }

        public void CancelOutput()
        {
            // Cancellation needs an output that allows it and that is still running; otherwise the
            // call is ignored.
            if (_sharingState.CanCancelOutput && _sharingState.OutputInProgress)
            {
                _cancelTokenForOutput?.Cancel();
            }
        }

        /// <summary>
        /// The checks are independent, not else-if, so when several flags are set the last match
        /// wins (video over animated GIF over image); with no flag set the result is null.
        /// </summary>
        private static FileMetadata GetFileMetadata(DocumentInfo docInfo)
        {
            FileMetadata outputInfo = null;
            if (docInfo.IsImage)
            {
                outputInfo = new ImageMetadata(
                    docInfo.FilePath,
                    docInfo.FileSize,
                    docInfo.Dimensions,
                    FileFormatUtils.GetFileFormatFromExtension(Path.GetExtension(docInfo.FilePath)));
            }
            if (docInfo.IsAnimatedGif)
            {
                outputInfo = new AnimatedGifMetadata(
                    docInfo.FilePath,
                    docInfo.FileSize,
                    docInfo.Dimensions);
            }
            if (docInfo.IsVideo)
            {
                // Videos always get Mp4 format, while images take their format from the file
                // extension.
                outputInfo = new VideoMetadata(
                    docInfo.FilePath,
                    TimeSpan.FromSeconds(docInfo.DurationInSeconds),
                    docInfo.FileSize,
                    docInfo.Dimensions,
                    FileFormat.Mp4);
            }
            return outputInfo;
        }


        /// <summary>
        /// bIsContinuous comes from the output's CanReportProgress, so an output that cannot report
        /// progress shows an indeterminate bar in both the view model and the taskbar.
        /// </summary>
        private void StartOutputProgress(bool bIsContinuous, bool bCanCancel)
        {
            _cancelTokenForOutput = new CancellationTokenSource();

            _sharingState.ProgressIsIndeterminate = !bIsContinuous;
            _sharingState.CanCancelOutput = bCanCancel;
            _sharingState.OutputProgress = 0;
            _sharingState.OutputInProgress = true;

            if (_taskbarManager.GetIsPlatformSupported())
            {
                _taskbarManager.SetProgressState(bIsContinuous ? TaskbarProgressBarState.Normal : TaskbarProgressBarState.Indeterminate);
            }

            // Makes WPF re-evaluate command availability right away, so commands that depend on
            // the new sharing state update without waiting for user input.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }


        /// <summary>
        /// Changes _sharingState.OutputProgress
        /// </summary>
        /// <param name="progress">Value to set OutputProgress to</param>
        public void ReportOutputProgress(int progress, int fileIdx)
        {
            // Reports arriving after FinishOutputProgress are dropped, so a late callback cannot
            // overwrite the reset state.
            if (!_sharingState.OutputInProgress)
            {
                return;
            }

            _sharingState.OutputProgress = progress;

            if (_taskbarManager.GetIsPlatformSupported())
            {
                // The value is treated as a percentage: progress 40 sets the taskbar to 40 of 100.
                _taskbarManager.SetProgressValue(progress, 100);
            }
        }

        private void FinishOutputProgress(DocumentInfo docInfo)
        {
            // The thumbnail GDI handle is released at the end of every share that reaches this
            // call, so the DocumentInfo's handle must not be used afterwards.
            if(docInfo != null && docInfo.ThumbnailHandle != IntPtr.Zero)
            {
                GDI32.DeleteObject(docInfo.ThumbnailHandle);
            }
            _sharingState.OutputInProgress = false;

            if (_taskbarManager.GetIsPlatformSupported())
            {
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }
    }
}
