using System.Windows.Media;
using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    public sealed class ContentViewModel : ViewModelBase, IContent
    {
        private string _headline;
        private string _bodyText;
        private ImageSource _image;
        private bool _imageAboveHeadline;
        private bool _displayImage = true;

        public string Headline
        {
            get { return _headline; }
            set { SetProperty(ref _headline, value, nameof(Headline)); }
        }

        public string BodyText
        {
            get { return _bodyText; }
            set { SetProperty(ref _bodyText, value, nameof(BodyText)); }
        }

        public ImageSource Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value, nameof(Image)); }
        }

        public bool ImageAboveHeadline
        {
            get { return _imageAboveHeadline; }
            set { SetProperty(ref _imageAboveHeadline, value, nameof(ImageAboveHeadline)); }
        }

        public bool DisplayImage
        {
            get { return _displayImage; }
            set { SetProperty(ref _displayImage, value, nameof(DisplayImage)); }
        }
    }
}
