using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
    /// <summary>
    /// The rectangle view model
    /// </summary>
    public class RectangleViewModel : ViewModelBase
    {
        private double _x;
        private double _y;
        private double _width;
        private double _height;

        /// <summary>
        /// Constructs the default version of the rectangle
        /// </summary>
        public RectangleViewModel() : this(0,0,0,0) { }

        /// <summary>
        /// Constructs a rectangle for a given Rect
        /// </summary>
        /// <param name="rect"></param>
        public RectangleViewModel(Rect rect) : this(rect.X, rect.Y, rect.Width, rect.Height) { }

        /// <summary>
        /// Constructs a rectangle for the given x,y,width and height
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public RectangleViewModel(double x, double y, double width, double height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Rectangle x property
        /// </summary>
        public double X
        {
            get => _x;
            set
            {
                if (SetProperty(ref _x, value))
                {
                    OnPropertyChanged(nameof(Rect));
                }
            }
        }

        /// <summary>
        ///  Rectangle y property
        /// </summary>
        public double Y
        {
            get => _y;
            set
            {
                if (SetProperty(ref _y, value))
                {
                    OnPropertyChanged(nameof(Rect));
                }
            }
        }

        /// <summary>
        ///  Rectangle width property
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    OnPropertyChanged(nameof(Rect));
                }
            }
        }

        /// <summary>
        ///  Rectangle height property
        /// </summary>
        public double Height
        {
            get => _height;
            set
            {
                if (SetProperty(ref _height, value))
                {
                    OnPropertyChanged(nameof(Rect));
                }
            }
        }

        /// <summary>
        ///  Rectangle Rect property
        /// </summary>
        public Rect Rect
        {
            get
            {
                return new Rect(X, Y, Width, Height);
            }
            set
            {
                if (value != Rect)
                {
                    _x = value.X;
                    _y = value.Y;
                    _width = value.Width;
                    _height = value.Height;
                    OnPropertyChanged(string.Empty);
                }
            }
        }
    }
}
