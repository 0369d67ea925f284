/*
 * Holds per-effect settings objects for binding, with every setter going through the base
 * SetProperty and a few also updating linked values and raising extra notifications by hand.
 * Changing the filter type resets intensity to a type-specific default and moves the allowed
 * intensity range. The scale settings keep the width and height percentages equal while aspect
 * ratio is locked. The shadow and watermark types override Clone so a copy gets a freshly built
 * color instead of the one MemberwiseClone would carry over.
 */
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsFilter : EffectSettings
    {
        private FilterType _currentFilterType = FilterType.Grayscale;
        private int _intensity = 3;
        private bool _showAdvancedFilters = false;

        public FilterType CurrentFilterType
        {
            get => _currentFilterType;
            set
            {
                // Returning early on an unchanged type matters because the code below would
                // otherwise reset a user-adjusted intensity and fire notifications for nothing.
                if (_currentFilterType == value)
                {
                    return;
                }

                _currentFilterType = value;
                // Only four types get a default, and any other type, such as Grayscale, keeps the
                // current intensity. For example, going from Soften at 7 to Sharpen sets 15, and
                // going back to Soften sets 3.
                switch (CurrentFilterType)
                {
                    case FilterType.Soften:
                        _intensity = 3;
                        break;
                    case FilterType.Sharpen:
                        _intensity = 15;
                        break;
                    case FilterType.Opacity:
                        _intensity = 100;
                        break;
                    case FilterType.Monochrome:
                        _intensity = 85;
                        break;
                }

                OnPropertyChanged();
                // Intensity was written to its field, bypassing SetProperty, and the range
                // properties are computed from CurrentFilterType, so all three need explicit
                // notifications for bound controls to refresh.
                OnPropertyChanged(nameof(Intensity));
                OnPropertyChanged(nameof(IntensityMaximum));
                OnPropertyChanged(nameof(IntensityMinimum));
            }
        }

        public int Intensity
        {
            get => _intensity;
            // The setter does not clamp to IntensityMinimum or IntensityMaximum, so a value
            // outside the current range is stored as given.
            set => SetProperty(ref _intensity, value);
        }

        /// <summary>
        /// Soften uses a 1–11 scale and every other type uses 0–100, so Sharpen's default of 15 and
        /// Opacity's 100 fall inside the wider range.
        /// </summary>
        public int IntensityMaximum => CurrentFilterType == FilterType.Soften ? 11 : 100;
        public int IntensityMinimum => CurrentFilterType == FilterType.Soften ? 1 : 0;

        public bool ShowAdvancedFilters
        {
            get => _showAdvancedFilters;
            set => SetProperty(ref _showAdvancedFilters, value);
        }
    }

    [Serializable]
    public class EffectSettingsRotation : EffectSettings
    {
        private int _angle;
        private bool _resizeImage = true;

        public int Angle
        {
            get => _angle;
            set => SetProperty(ref _angle, value);
        }

        public bool ResizeImage
        {
            get => _resizeImage;
            set => SetProperty(ref _resizeImage, value);
        }
    }

    [Serializable]
    public class EffectSettingsScale : EffectSettings
    {
        private ScaleType _effectScaleType;
        private bool _keepAspectRatio = true;
        private int _scalePercentageHeight = 100;
        private int _scalePercentageWidth = 100;
        private int _targetHeight = 200;
        private int _targetWidth = 320;

        public ScaleType EffectScaleType
        {
            get => _effectScaleType;
            set => SetProperty(ref _effectScaleType, value);
        }

        /// <summary>
        /// Turning this on does not equalize percentages that already differ; they match again only
        /// after the next percentage change.
        /// </summary>
        public bool KeepAspectRatio
        {
            get => _keepAspectRatio;
            set => SetProperty(ref _keepAspectRatio, value);
        }

        /// <summary>
        /// Target sizes are independent of each other and of the percentages, and no setter here
        /// ties them together.
        /// </summary>
        public int TargetWidth
        {
            get => _targetWidth;
            set => SetProperty(ref _targetWidth, value);
        }

        public int TargetHeight
        {
            get => _targetHeight;
            set => SetProperty(ref _targetHeight, value);
        }

        public int ScalePercentageWidth
        {
            get => _scalePercentageWidth;
            set
            {
                // The partner percentage is copied only when SetProperty reports a change and
                // KeepAspectRatio is on. Writing the partner's field directly avoids re-entering
                // its setter and bouncing back. For example, changing width from 100 to 50 with
                // the ratio locked makes height 50 as well.
                if (SetProperty(ref _scalePercentageWidth, value) && KeepAspectRatio)
                {
                    _scalePercentageHeight = ScalePercentageWidth;
                    OnPropertyChanged(nameof(ScalePercentageHeight));
                }
            }
        }

        public int ScalePercentageHeight
        {
            get => _scalePercentageHeight;
            set
            {
                if (SetProperty(ref _scalePercentageHeight, value) && KeepAspectRatio)
                {
                    _scalePercentageWidth = ScalePercentageHeight;
                    OnPropertyChanged(nameof(ScalePercentageWidth));
                }
            }
        }
    }
    [Serializable]
    public class EffectSettingsShadow : EffectSettings
    {
        private int _size = 15;
        private InteropColor _color = new InteropColor();
        private WPFCommonControls.Direction _direction = WPFCommonControls.Direction.SouthEast;

        public override EffectSettings Clone()
        {
            // MemberwiseClone copies every field as is. The color is then replaced with one
            // rebuilt from the same red, green, blue and alpha, so editing the clone's color
            // object does not reach the original.
            EffectSettingsShadow clone = (EffectSettingsShadow)MemberwiseClone();
            clone.Color = new InteropColor(Color.Red, Color.Green, Color.Blue) { Alpha = Color.Alpha };
            return clone;
        }

        public int Size
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }

        public InteropColor Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }

        public WPFCommonControls.Direction Direction
        {
            get => _direction;
            set => SetProperty(ref _direction, value);
        }

    }

    [Serializable]
    public class EffectSettingsTrim : EffectSettings
    {
        private bool _autoTrim;
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        public bool AutoTrim
        {
            get => _autoTrim;
            set => SetProperty(ref _autoTrim, value);
        }
     
        public int Left
        {
            get => _left;
            set => SetProperty(ref _left, value);
        }

        public int Top
        {
            get => _top;
            set => SetProperty(ref _top, value);
        }

        public int Right
        {
            get => _right;
            set => SetProperty(ref _right, value);
        }

        public int Bottom
        {
            get => _bottom;
            set => SetProperty(ref _bottom, value);
        }
    }

    [Serializable]
    public class EffectSettingsWatermark : EffectSettings
    {
        /// <summary>
        /// The default image path is resolved at construction from the executing assembly's
        /// directory and points into an Images folder beside it.
        /// </summary>
        private string _filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Images", "Snagitwm.png");
        private double _horizontalOffset = 10;
        private double _verticalOffset = 10;
        private double _imageScale = 100;
        private bool _emboss = true;

        /// <summary>
        /// NonSerialized keeps the command out of binary serialization, and XmlIgnore on its
        /// property does the same for XML, so a deserialized instance has no command until one is
        /// assigned.
        /// </summary>
        [NonSerialized]
        private WPFCommonViewModel.Command.RelayCommand<EffectSettingsWatermark> _selectWatermarkFileCommand;
        private WPFCommonControls.Direction _embossDirection = WPFCommonControls.Direction.NorthWest;
        private double _embossDepth = 50;
        private bool _smoothScale = true;
        private bool _overlay = false;
        private bool _useTransparentColor = false;
        private InteropColor _transparentColor = new InteropColor();
        public override EffectSettings Clone()
        {
            // Only TransparentColor is rebuilt; the file path, the command and every other field
            // are carried over by MemberwiseClone as they are.
            EffectSettingsWatermark clone = (EffectSettingsWatermark)MemberwiseClone();
            clone.TransparentColor = new InteropColor(TransparentColor.Red, TransparentColor.Green, TransparentColor.Blue) { Alpha = TransparentColor.Alpha };
            return clone;
        }

        [System.Xml.Serialization.XmlIgnore]
        public WPFCommonViewModel.Command.RelayCommand<EffectSettingsWatermark> SelectWatermarkFileCommand
        {
            get => _selectWatermarkFileCommand;
            set => SetProperty(ref _selectWatermarkFileCommand, value);
        }

        public string FilePath
        {
            get => _filePath;
            set => SetProperty(ref _filePath, value);
        }

        public double HorizontalOffset
        {
            get => _horizontalOffset;
            set => SetProperty(ref _horizontalOffset, value);
        }

        public double VerticalOffset
        {
            get => _verticalOffset;
            set => SetProperty(ref _verticalOffset, value);
        }

        public double ImageScale
        {
            get => _imageScale;
            set => SetProperty(ref _imageScale, value);
        }

        public bool Emboss
        {
            get => _emboss;
            set => SetProperty(ref _emboss, value);
        }

        public WPFCommonControls.Direction EmbossDirection
        {
            get => _embossDirection;
            set => SetProperty(ref _embossDirection, value);
        }

        public double EmbossDepth
        {
            get => _embossDepth;
            set => SetProperty(ref _embossDepth, value);
        }

        public bool Overlay
        {
            get => _overlay;
            set => SetProperty(ref _overlay, value);
        }

        public bool SmoothScale
        {
            get => _smoothScale;
            set => SetProperty(ref _smoothScale, value);
        }

        public bool UseTransparentColor
        {
            get => _useTransparentColor;
            set => SetProperty(ref _useTransparentColor, value);
        }

        public InteropColor TransparentColor
        {
            get => _transparentColor;
            set => SetProperty(ref _transparentColor, value);
        }
    }
}
