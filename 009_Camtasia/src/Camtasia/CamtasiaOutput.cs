/*
 * Registers a plugin that sends one captured PNG, GIF or MP4 to Camtasia. Output checks the newest
 * installed version, then picks a destination: from a save dialog, or as the next free numbered
 * file in the autosave folder. It copies the capture there and starts Camtasia on the copy.
 * ShowOptions edits the same preferences object Output reads, and writes it to an XML file in the
 * settings directory only when the dialog is accepted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Camtasia.Dialogs;
using Camtasia.Properties;
using OutputUtils;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using Microsoft.Win32;
using Command = WPFCommonViewModel.Command;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using NativeWindow = System.Windows.Forms.NativeWindow;

namespace Camtasia
{
    [PluginMetadata("{293600C7-E7B6-4f06-9329-D8522A33C7E8}", CompatibleProductVersion: "4.6")]
    internal sealed class CamtasiaPlugin : ObsaDexPlugin
    {
        public override string Name => Resources.OutputName;

        public override string Description => Resources.OutputDescription;

        protected override IEnumerable<IFeatureModule> CreateModules(string moduleId)
        {
            // One output instance is returned per call, and it loads its own preferences in its
            // constructor.
            return new[] { new CamtasiaOutput(this, ContextProvider, moduleId) };
        }
    }

    public class CamtasiaOutput : ObsaDexOutput
    {
        private const string XmlFileName = "CamtasiaSettings.xml";

        private static Dispatcher UiThreadDispatcher => Application.Current.Dispatcher;

        private PreferencesManager<Preferences> _prefManager;

        public CamtasiaOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId) : base(plugin, appContextProvider, moduleId)
        {
            string xmlPath = System.IO.Path.Combine(SettingsDirectory, XmlFileName);
            _prefManager = new PreferencesManager<Preferences>(xmlPath);
        }

        public override bool CanCancel => false;

        public override bool CanReportProgress => false;

        public override bool CanShowOptions => true;

        public override bool CanOutputMultiple => false;

        public override bool HasMenu => true;

        public override OutputThreadingMode ThreadingMode => OutputThreadingMode.UiThread;

        public override IEnumerable<FileFormat> SupportedFileFormats => new List<FileFormat>
        { FileFormat.Gif, FileFormat.Png, FileFormat.Mp4 };

        public override void ShowOptions()
        {
            // The dialog edits copies held in a view model, so cancelling leaves the stored
            // preferences untouched.
            OptionsViewModel viewModel = new OptionsViewModel()
            {
                PromptToSave = _prefManager.Preferences.PromptToSave,
                DefaultAutosaveLocation = _prefManager.Preferences.DefaultAutosaveLocation,
            };

            OptionsDialog optionsWindow = new OptionsDialog { DataContext = viewModel };

            // For some reason the owner window handle needs to be explicitly specified.
            // Otherwise the dialog does a strange bounce when it loses and gains focus.
            WindowInteropHelper helper = new WindowInteropHelper(optionsWindow) { Owner = PluginContext.GetParentWindowHwnd() };

            // The command only runs from the open dialog, so helper.Handle is that dialog's live
            // HWND. Wrapping it in a NativeWindow makes the Windows Forms folder browser modal to
            // the options window.
            viewModel.SelectDefaultAutosaveLocationCommand = new Command.RelayCommand(() =>
            {
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

                folderBrowser.SelectedPath = viewModel.DefaultAutosaveLocation;

                NativeWindow nativeWindow = new NativeWindow();
                nativeWindow.AssignHandle(helper.Handle);

                if (folderBrowser.ShowDialog(nativeWindow) == DialogResult.OK)
                {
                    viewModel.DefaultAutosaveLocation = folderBrowser.SelectedPath;
                }
            });

            // Only an accepted dialog copies the values back and writes the XML file.
            if (optionsWindow.ShowDialog() == true)
            {
                _prefManager.Preferences.PromptToSave = viewModel.PromptToSave;
                _prefManager.Preferences.DefaultAutosaveLocation = viewModel.DefaultAutosaveLocation;
                _prefManager.Write();
            }
        }

        public override List<IOutputMenuItem> GetMenu()
        {
            // The send entry has no callback and default timing; the options entry opens the
            // dialog with Immediate timing.
            return new List<IOutputMenuItem>
            {
                new ButtonOutputMenuItem(Resources.MenuSendToCamtasia, null, MenuItemOutputTiming.Default),
                new SeparatorOutputMenuItem(),
                new ButtonOutputMenuItem(Resources.MenuOptions, ShowOptions, MenuItemOutputTiming.Immediate)
            };
        }

        protected override IEnumerable<OutputResultInfo> Output(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            // The registry is read fresh on every output, so an install or upgrade made while the
            // host runs is picked up next time.
            var camtasiaInfo = new CamtasiaInfo();

            // Minimum Camtasia version must be 6.0.3 or higher
            Version minCompatibleVersion = new Version(6, 0, 3);

            if (!camtasiaInfo.InstalledVersionIsAtLeastThisVersion(minCompatibleVersion))
            {
                // Is Camtasia installed at all? If not, tell the user to go install it (or
                // to upgrade to a later version).
                UiThreadDispatcher.Invoke(() =>
                {
                    CamtasiaNotInstalledDialog dialog = new CamtasiaNotInstalledDialog(minCompatibleVersion);

                    WindowInteropHelper helper = new WindowInteropHelper(dialog) { Owner = PluginContext.GetParentWindowHwnd() };

                    dialog.ShowDialog();
                });

                // The failure carries an empty message because the dialog has already told the
                // user what is needed.
                return FailedResult(string.Empty);
            }

            // Only the first file is used, matching CanOutputMultiple being false.
            FileMetadata input = files.First();
            string savePath = string.Empty;

            // Both branches signal trouble with an empty path, but the prompt branch reports a
            // cancel and the autosave branch reports a failure.
            if (_prefManager.Preferences.PromptToSave)
            {
                // Get the new save file save
                savePath = PromptToSave(input);

                // User hit cancel
                if (string.IsNullOrEmpty(savePath))
                {
                    return CancelledResult;
                }
            }
            else
            {
                // Don't prompt. Use the autosave location
                savePath = GetAutosaveFilePath(System.IO.Path.GetExtension(input.FilePath));

                // Somehow the directory wasn't available, so just fail
                if (string.IsNullOrEmpty(savePath))
                {
                    return FailedResult(string.Format(Resources.ErrorFailedToSave, _prefManager.Preferences.DefaultAutosaveLocation));
                }
            }

            // Copy file to new location
            try
            {
                // Overwriting is allowed because the save dialog has already confirmed it, and
                // autosave picks a name that didn't exist.
                File.Copy(input.FilePath, savePath, true);
            }
            catch (Exception e)
            {
                return FailedResult(string.Format(Resources.ErrorFailedToSave, e.Message));
            }

            // Open file in Camtasia
            Process.Start(new ProcessStartInfo()
            {
                FileName = camtasiaInfo.ExeLocation,
                Arguments = "\"" + savePath + "\"",
                Verb = "open"
            });

            // The copy's path is passed in quotes above so a path with spaces reaches Camtasia as
            // one argument. Success is reported once the process is started, without waiting for
            // it.
            return new List<OutputResultInfo>
            {
                new OutputResultInfo { Result = OutputResult.Success },
            };
        }

        /// <summary>
        /// Creates the autosave folder if needed. Any exception, such as from an invalid or
        /// inaccessible path, is swallowed and returned as an empty string, which Output treats as
        /// a save failure.
        /// </summary>
        private string GetAutosaveFilePath(string extension)
        {
            string autosaveDirectory = _prefManager.Preferences.DefaultAutosaveLocation;

            try
            {
                if (!Directory.Exists(autosaveDirectory))
                {
                    Directory.CreateDirectory(autosaveDirectory);
                }

                return GetIndexedFilePath(autosaveDirectory, extension);
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first unused SnagN name counting from 1, and the extension includes its dot.
        /// With Snag1.png and Snag2.png present, the result is Snag3.png.
        /// </summary>
        private static string GetIndexedFilePath(string directory, string extension)
        {
            var fileIndex = 0;
            var path = string.Empty;

            do
            {
                path = System.IO.Path.Combine(directory, $"Snag{++fileIndex}{extension}");
            }
            while (File.Exists(path));

            return path;
        }

        private string PromptToSave(FileMetadata originalFile)
        {
            string fileFilter = string.Empty;

            // The filter follows the capture's format; anything other than MP4 or GIF gets the PNG
            // filter.
            switch (originalFile.Format)
            {
                case FileFormat.Mp4:
                    fileFilter = "MP4 - MPEG Layer-4 Video (*.mp4)|*.mp4";
                    break;
                case FileFormat.Gif:
                    fileFilter = "GIF - Animated GIF (*.gif)|*.gif";
                    break;
                default:
                    fileFilter = "PNG - Portable Network Graphics (*.png)|*.png";
                    break;
            }

            var savedFile = string.Empty;
            var extension = System.IO.Path.GetExtension(originalFile.FilePath);

            // The Save Dialog needs to be created on the UI thread or it will
            // throw an exception. Though, in this case, the Output method happens to already execute
            // from the UI Thread.
            UiThreadDispatcher.Invoke(() =>
            {
                // Prompt user for where to save file
                var saveFileDialog = new SaveFileDialog
                {
                    FileName = System.IO.Path.GetFileName(originalFile.FilePath),
                    DefaultExt = extension,
                    Filter = fileFilter,
                    InitialDirectory = _prefManager.Preferences.DefaultPromptSaveLocation,
                    AddExtension = true,
                    OverwritePrompt = true
                };

                // On OK, the chosen folder becomes DefaultPromptSaveLocation in the in-memory
                // preferences, so the next prompt opens there. A cancel leaves savedFile empty.
                if (saveFileDialog.ShowDialog() == true)
                {
                    savedFile = saveFileDialog.FileName;
                    _prefManager.Preferences.DefaultPromptSaveLocation = Directory.GetParent(savedFile).FullName;
                    return;
                }
            });

            return savedFile;
        }
    }
}
