/*
 * Supplies a new SaveFileDialog on every CreateFileDialog call, replacing any earlier dialog.
 */
using Microsoft.Win32;

namespace WPFCommonFiles.Wrappers
{
    public class SaveFileDialogWrapper : FileDialogWrapper, ISaveFileDialogWrapper
    {
        public override void CreateFileDialog() => FileDialog = new SaveFileDialog();
    }
}
