/*
 * Option view models for the output types. Each bool setting goes through SetProperty, so bound
 * views are notified when it changes.
 */
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Empty base type that lets the different option sets be held as a single type;
    /// ProgramOutputOptionsViewModel adds no settings.
    /// </summary>
    public class OutputOptionsViewModel : ViewModelBase
    {
    }

    public class EmailOptionsViewModel : OutputOptionsViewModel
    {
        private bool _pasteAsHtml;
        public bool PasteAsHTML
        {
            get => _pasteAsHtml;
            set => SetProperty(ref _pasteAsHtml, value);
        }

        private bool _embedImagesInEmail;
        public bool EmbedImagesInEmail
        {
            get => _embedImagesInEmail;
            set => SetProperty(ref _embedImagesInEmail, value);
        }
    }

    public class ClipboardOptionsViewModel : OutputOptionsViewModel
    {
        private bool _preventClipboardTransparency;
        public bool PreventClipboardTransparency
        {
            get => _preventClipboardTransparency;
            set => SetProperty(ref _preventClipboardTransparency, value);
        }
    }

    public class ProgramOutputOptionsViewModel : OutputOptionsViewModel
    {
    }
}
