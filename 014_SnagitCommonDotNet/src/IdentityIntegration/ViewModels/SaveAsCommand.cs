/*
 * An ICommand that saves the command parameter's text into a file chosen with a save dialog. Each
 * execution creates a fresh dialog and sets a text-file filter from resources. It writes only if
 * the user confirms the dialog, using the injected write function. Any write failure is swallowed
 * and reported through the injected error callback.
 */
using System;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonFiles.Wrappers;

namespace IdentityIntegration.ViewModels
{
    public class SaveAsCommand : ICommand
    {
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly WriteAllTextFunction _writeAllTextFunction;
        private readonly ShowDialogFunction _showDialogFunction;

        public event EventHandler CanExecuteChanged;
        protected virtual void OnCanExecuteChanged(object sender, EventArgs e)
        {
            CanExecuteChanged?.Invoke(sender, e);
        }

        public SaveAsCommand(
            ISaveFileDialogWrapper saveFileDialogWrapper,
            WriteAllTextFunction writeAllTextFunction,
            ShowDialogFunction showDialogFunction)
        {
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _writeAllTextFunction = writeAllTextFunction ?? throw new ArgumentNullException(nameof(writeAllTextFunction));
            _showDialogFunction = showDialogFunction ?? throw new ArgumentNullException(nameof(showDialogFunction));
        }

        public bool CanExecute(object parameter)
        {
            // Always enabled; a null parameter is rejected only when Execute runs.
            return true;
        }

        public void Execute(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }
            
            // This must precede setting Filter, because the wrapper's setters drop values while no
            // dialog exists.
            _saveFileDialogWrapper.CreateFileDialog();
            // Fills the resource format string with the "*.txt" pattern.
            _saveFileDialogWrapper.Filter = string.Format(Resources.IDS_License_Save_As_Filter, "*.txt");
            if (_saveFileDialogWrapper.ShowDialog())
            {
                try
                {
                    _writeAllTextFunction(_saveFileDialogWrapper.FileName, parameter.ToString());
                }
                catch
                {
                    // Any exception from the write, such as an IO or access error, ends here;
                    // Execute then returns normally.
                    _showDialogFunction();
                }
            }
        }
    }
}
