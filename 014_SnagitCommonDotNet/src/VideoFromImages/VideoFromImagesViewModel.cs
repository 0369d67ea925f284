using WPFCommonViewModel.ViewModel;
using System.Windows.Media;
using WPFCommonViewModel.Command;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.VideoFromImages
{
    public class VideoFromImagesViewModel : ViewModelBase, IVideoFromImagesInterop
    {
        private readonly IIPCNotifyController _ipcNotifyController = Dependency.DependencyContainer?.Resolve<IIPCNotifyController>();

        private bool _isActive;

        private VideoFromImagesPosition _position;

        public readonly Color DefaultBackgroundColor = Color.FromRgb(35, 40, 47);
        public Color _backgroundColor;		

        public VideoFromImagesViewModel()
        {
            _backgroundColor = DefaultBackgroundColor;
        }

        public void PreviousImage()
        {            
                _ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcGoPreviousImage);

        }
        public void NextImage()
        {
            _ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcGoNextImage);
        }

        public void ChangeColor(Color backgroundColor)
        {
            BackgroundColor = backgroundColor;
            const int shift0 = 0;
            const int shift8 = 8;
            const int shift16 = 16;

            int r = backgroundColor.R << shift0;
            int g = backgroundColor.G << shift8;
            int b = backgroundColor.B << shift16;

            //We are sending a integer because the IPCNotifyer only sends bool, int and string. If it would send a string (c#-color) it would need to be wrapped into a struct, 
            //that can handle it (not neccassary), because native code cant send a string.
            int colorAsInt = r + g + b;

            _ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcChangeVfiBackgroundColor, colorAsInt);
        }

        public void OnCurrentStateChanged(VideoFromImagesStates state)
        {            
            //Switch only knows "Off" or something else. As long as there is no third state, this solution can stay.
            IsActive = state != VideoFromImagesStates.Off;
        }

        public void OnCurrentImageChanged(VideoFromImagesPosition pos)
        {
            Position = pos;
        }

        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }

        public VideoFromImagesPosition Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }
    }
}
