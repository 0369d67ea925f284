namespace WPFCommonFiles.Wrappers
{
    public interface IFileDialogWrapper
    {
        void CreateFileDialog();

        string FileName { get; set; }

        string Filter { get; set; }

        bool ShowDialog();
    }

    public interface ISaveFileDialogWrapper : IFileDialogWrapper
    {
    }
}
