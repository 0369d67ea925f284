using System;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.ProgramOutput
{
    /// <summary>A program a capture can be sent to, and which kinds of capture it takes.</summary>
    [Serializable]
    public class ProgramOutputSettings : ViewModelBase
    {
        private string _displayName;
        private string _executable;
        private string _parameters;
        private bool _isImageOutput;
        private bool _isVideoOutput;
        private bool _isAnimatedGIFOutput;

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        public string Executable
        {
            get => _executable;
            set => SetProperty(ref _executable, value);
        }

        public string Parameters
        {
            get => _parameters;
            set => SetProperty(ref _parameters, value);
        }

        public bool IsImageOutput
        {
            get => _isImageOutput;
            set => SetProperty(ref _isImageOutput, value);
        }

        public bool IsVideoOutput
        {
            get => _isVideoOutput;
            set => SetProperty(ref _isVideoOutput, value);
        }

        public bool IsAnimatedGIFOutput
        {
            get => _isAnimatedGIFOutput;
            set => SetProperty(ref _isAnimatedGIFOutput, value);
        }

        /// <summary>True when other starts the same program the same way, whatever either is called.</summary>
        public bool IsConsistent(ProgramOutputSettings other)
        {
            return other != null
                && string.Equals(Executable, other.Executable, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Parameters ?? string.Empty, other.Parameters ?? string.Empty, StringComparison.Ordinal);
        }
    }
}
