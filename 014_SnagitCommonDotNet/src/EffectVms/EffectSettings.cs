using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using WPFCommonControls;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>Settings of one quick effect; the effect type follows from the class name (EffectSettingsX is EffectX).</summary>
    [Serializable]
    public class EffectSettings : ViewModelBase
    {
        public EffectType EffectType =>
            Enum.TryParse("Effect" + GetType().Name.Substring(nameof(EffectSettings).Length), out EffectType type) ? type : EffectType.EffectNone;

        public virtual EffectSettings Clone()
        {
            return (EffectSettings)MemberwiseClone();
        }
    }

    [Serializable]
    public class EffectSettingsBorder : EffectSettings
    {
        private int _width = 5;
        private InteropColor _mainColor = new InteropColor();

        public override EffectSettings Clone()
        {
            var clone = (EffectSettingsBorder)MemberwiseClone();
            clone.MainColor = new InteropColor(MainColor.Red, MainColor.Green, MainColor.Blue) { Alpha = MainColor.Alpha };
            return clone;
        }

        public int Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public InteropColor MainColor
        {
            get => _mainColor;
            set => SetProperty(ref _mainColor, value);
        }
    }

    [Serializable]
    public class EffectSettingsCaption : EffectSettings
    {
    }

    [Serializable]
    public class EffectSettingsColorReplacement : EffectSettings
    {
    }

    [Serializable]
    public class EffectSettingsColorAdjustment : EffectSettings
    {
    }

    [Serializable]
    public class EffectSettingsSpotlightMagnify : EffectSettings
    {
    }

    [Serializable]
    public class EffectSettingsEdge : EffectSettings
    {
        private ObservableCollection<Direction> _directions = new ObservableCollection<Direction>();
        private int _size = 15;
        private EdgeType _type;

        public override EffectSettings Clone()
        {
            var clone = (EffectSettingsEdge)MemberwiseClone();
            clone.Directions = new ObservableCollection<Direction>(Directions);
            return clone;
        }

        public ObservableCollection<Direction> Directions
        {
            get => _directions;
            set => SetProperty(ref _directions, value);
        }

        public int Size
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }

        public EdgeType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }
    }

    [Serializable]
    public class EffectSettingsPageCurl : EffectSettings
    {
        private Direction _direction = Direction.BottomRight;
        private int _size = 50;

        public Direction Direction
        {
            get => _direction;
            set => SetProperty(ref _direction, value);
        }

        public int Size
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }
    }

    [Serializable]
    public class EffectSettingsPerspectiveShear : EffectSettings
    {
        private PerspectiveType _type;
        private int _horizontal;
        private int _vertical;

        public PerspectiveType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        public int Horizontal
        {
            get => _horizontal;
            set => SetProperty(ref _horizontal, value);
        }

        public int Vertical
        {
            get => _vertical;
            set => SetProperty(ref _vertical, value);
        }
    }

    [Serializable]
    public class EffectSettingsImageResolution : EffectSettings
    {
        private int _resolution = 96;

        public int Resolution
        {
            get => _resolution;
            set => SetProperty(ref _resolution, value);
        }
    }

    [Serializable]
    public class CaptionOptions : ViewModelBase
    {
    }

    [Serializable]
    public class EffectColorReplacement : ViewModelBase
    {
    }

    /// <summary>Base of the quick-effect popup contents.</summary>
    public class EffectPopupContents : UserControl
    {
    }
}
