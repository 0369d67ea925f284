/*
 * Wraps a Win32 FileDialog behind an interface so callers can set its properties, show it and read
 * the chosen file names. Subclasses supply the concrete dialog in CreateFileDialog. Until that
 * call, or after ResetFileDialog, getters return null (FilterIndex returns 0), setters silently
 * drop values, and ShowDialog returns false. Callers therefore need the order create, configure,
 * show, then read FileName.
 */
using Microsoft.Win32;

namespace WPFCommonFiles.Wrappers
{
    public abstract class FileDialogWrapper : IFileDialogWrapper
    {
        protected FileDialog FileDialog { get; set; }

        public abstract void CreateFileDialog();
        
        public string FileName
        {
            get => FileDialog?.FileName;
            set
            {
                if (FileDialog != null)
                {
                    FileDialog.FileName = value;
                }
            }
        }
        
        public string Filter
        {
            get => FileDialog?.Filter;
            set
            {
                if (FileDialog != null)
                {
                    FileDialog.Filter = value;
                }
            }
        }
        
        public int FilterIndex
        {
            // Reports 0 when no dialog exists.
            get => FileDialog?.FilterIndex ?? 0;
            set
            {
                if (FileDialog != null)
                {
                    FileDialog.FilterIndex = value;
                }
            }
        }
        
        public string InitialDirectory
        {
            get => FileDialog?.InitialDirectory;
            set
            {
                if (FileDialog != null)
                {
                    FileDialog.InitialDirectory = value;
                }
            }
        }
        
        public string Title
        {
            get => FileDialog?.Title;
            set
            {
                if (FileDialog != null)
                {
                    FileDialog.Title = value;
                }
            }
        }
        
        /// <summary>
        /// Null when no dialog exists.
        /// </summary>
        public string[] FileNames => FileDialog?.FileNames;

        public void ResetFileDialog()
        {
            FileDialog = null;
        }

        /// <summary>
        /// A null result from the dialog, or no dialog at all, both yield false.
        /// </summary>
        public bool ShowDialog() => FileDialog?.ShowDialog() ?? false;
    }
}
