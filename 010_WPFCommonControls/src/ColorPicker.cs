/*
 * Implements a WPF drop-down color picker whose single Color dependency property is mirrored into
 * the Hue/Saturation/Brightness, Red/Green/Blue and HexColor properties. Edits to any of those are
 * written back to Color, and the _shouldUpdateColor guard stops the mirrored updates from feeding
 * back into it. Swatch rows come from the classic colors, a caller-supplied custom collection, or
 * per-id theme color lists kept in a static dictionary shared by all instances, and they are
 * rebuilt each time the popup opens according to Mode. Loaded instances are tracked in a static
 * list so that opening one picker closes the others. Commands let a palette select a swatch, add
 * or remove entries in a static "my colors" list, and start an eyedropper that previews hovered
 * colors and restores the previous color on cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using CommonManagedRes;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Interfaces;
using DrawColor = System.Drawing.Color;
using DrawPoint = System.Drawing.Point;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonControls;

public class ColorPicker : Control, INotifyPropertyChanged
{
    /// <summary>
    /// Decides where swatches come from and how slot ThemeTransparentColorSwatchIndex is filled.
    /// Unset means not chosen yet, and ColorPicker_Loaded replaces it with the default mode.
    /// </summary>
    public enum PickerMode : int
    {
        Unset = 0,
        Classic = 1,
        MyColors = 2,
        CustomColors = 3,
        ThemeSettingColor = 4,      // sources match setting to theme colors, results are saved (ThemeColorId and ThemeColorSwatchIndex is set)
        ThemeSelectingColor = 5,    // sources match setting to theme colors
    }

    static ColorPicker()
    {
        // Lets the theme find a default style keyed on ColorPicker instead of falling back to
        // Control's style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
    }

    /// <summary>
    /// Holds every loaded picker (added in ColorPicker_Loaded, removed in ColorPicker_Unloaded) so
    /// CloseAllOtherPickers can reach them.
    /// </summary>
    private readonly static ObservableCollection<ColorPicker> _instances = [];
    /// <summary>
    /// These four entries fill the first NumberFixedThemeColors slots of every theme list and of
    /// the classic list, so the count here must stay equal to NumberFixedThemeColors.
    /// </summary>
    private readonly static List<Color> _fixedColors = [
            Color.FromRgb(255, 255, 255),       // white
            Color.FromRgb(0, 0, 0),             // black
            Color.FromRgb(164, 164, 164),       // gray
            Color.FromRgb(68, 68, 68) ];        // dark gray

    /// <summary>
    /// Kept as its own field so SetupTransparentColorSwatch can put it back into slot 11 when the
    /// transparent swatch is turned off.
    /// </summary>
    private readonly static Color _lastClassicColor = Color.FromRgb(255, 45, 198);
    /// <summary>
    /// 4 fixed plus 8 more gives 12 entries, which equals MaxColorSwatches, so index
    /// ThemeTransparentColorSwatchIndex (11) is _lastClassicColor.
    /// </summary>
    private readonly static List<Color> _classicColors = [.. _fixedColors,
        Color.FromRgb(252, 66, 66),         // red
        Color.FromRgb(99, 34, 137),         // purple
        Color.FromRgb(6, 175, 143),         // green
        Color.FromRgb(247, 172, 8),         // yellow
        Color.FromRgb(227, 247, 5),         // lime
        Color.FromRgb(27, 157, 44),         // dark green
        Color.FromRgb(66, 92, 251),         // dark blue
        _lastClassicColor];

    /// <summary>
    /// Null means no process-wide default has been set, and ColorPicker_Loaded then uses Classic.
    /// </summary>
    private static PickerMode? _defaultMode = null;

    /// <summary>
    /// While false, the Hue, Saturation, Brightness, RGB and HexColor change callbacks do not write
    /// back into Color; OnColorChanged clears it while it pushes Color out to those properties.
    /// </summary>
    protected bool _shouldUpdateColor = true;
    protected bool ShouldUpdateColor { get => _shouldUpdateColor; set => _shouldUpdateColor = value; }


    public ColorPicker()
    {
        Loaded += ColorPicker_Loaded;
        Unloaded += ColorPicker_Unloaded;
        // ColorSwatches starts empty, so SetupTransparentColorSwatch returns early until a swatch
        // list has been built.
        Focusable = false;
        ColorSwatches = [];
        // The registered default for CustomColorSwatchesProperty is one collection object shared
        // through the metadata by every picker. Giving each instance its own collection keeps
        // custom swatches added to one picker out of the others.
        SetValue(CustomColorSwatchesProperty, new ObservableCollection<ColorVm>());
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #region ThemeColors

    /// <summary>
    /// Maps a theme id to its swatch colors. It is static, so every picker with the same
    /// ThemeColorsId reads and writes the same List instance.
    /// </summary>
    private readonly static Dictionary<string, List<Color>> _themeColorsCollection = [];
    public static readonly string GlobalThemeColorsId = NeverTranslate("global");
    private string? _themeColorsId;
    /// <summary>
    /// If throwIfDne is false, a blank or unknown id makes this return null rather than throw. If
    /// it is true, either case throws ArgumentException.
    /// </summary>
    public static List<Color> GetThemeColors(string themeColorsId, bool throwIfDne = true)
    {
        if (throwIfDne && string.IsNullOrWhiteSpace(themeColorsId))
        {
            throw new ArgumentException(NeverTranslate("themeColorsId must be specified"));
        }

        List<Color>? result = null;
        // A blank id skips the lookup, so result stays null.
        if (_themeColorsCollection != null && !string.IsNullOrWhiteSpace(themeColorsId))
        {
            _ = _themeColorsCollection.TryGetValue(themeColorsId, out result);
        }

        // Throws only when nothing was found and the caller asked for a throw; otherwise the found
        // list, or null, is returned.
        return result is null & throwIfDne
            ? throw new ArgumentException(NeverTranslate("There are are no theme colors with id " + themeColorsId))
            : result;
    }
    ///<summary>Usually the type of item using the color picker will set this, 
    ///such as CaptionFontValueTracker, WatermarkFontValueTracker
    ///A default one will get created if this isn't set</summary>
    public string? ThemeColorsId
    {
        get => _themeColorsId;
        set
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException(NeverTranslate("ThemeColorsId cannot be null|whitespace"));
            }

            _themeColorsId = value;
            // The first time an id is assigned, its list is created as the four fixed colors
            // padded with UnusedColor to 12 entries. An id that already exists keeps its stored
            // colors.
            if (!_themeColorsCollection!.ContainsKey(_themeColorsId))
            {
                _themeColorsCollection[_themeColorsId] = [];
                ResetThemeColorsToFixedColors(_themeColorsId);
            }
        }
    }

    /// <summary>
    /// Throws if ThemeColorsId is still null; ColorPicker_Loaded assigns GlobalThemeColorsId before
    /// anything here reads it.
    /// </summary>
    public List<Color>? ThemeColors => GetThemeColors(ThemeColorsId!);

    public event EventHandler? PickerClosed;
    public event EventHandler? ColorSelected;
    public event EventHandler? EyeDropperOpened;
    public event EventHandler? EyeDropperClosed;
    public event EventHandler? ColorPickerStarted;
    public event EventHandler? ColorPickerEnded;

    /// <summary>
    /// Useful to set a default mode only once before instances are created
    /// If this isn't set, then "Classic" is the default
    /// If a mode is set to that instance, that will be the mode for that instance
    /// </summary>
    /// <param name="mode"></param>
    public static void SetDefaultMode(PickerMode mode)
    {
        _defaultMode = mode;
    }

    /// <summary>
    /// Usage or Theme setting
    /// </summary>
    public bool IsThemeMode => Mode is PickerMode.ThemeSelectingColor or PickerMode.ThemeSettingColor;

    /// <summary>
    /// The MyColorsId collection will be the same for all instances of color pickers, 
    /// so just use this property to know whether to set MyColorsSelected or not
    /// </summary>
    public bool ShouldShowMyColors => Mode is PickerMode.MyColors or PickerMode.CustomColors or PickerMode.ThemeSettingColor or PickerMode.ThemeSelectingColor;

    public static int NumberFixedThemeColors { get; } = 4;      // see _fixedColors
    public static int MaxColorSwatches { get; } = 12;           // arbitrary
    /// <summary>
    /// 12 - 1 = 11, so the last swatch of every 12-entry list is this slot.
    /// </summary>
    public static int ThemeTransparentColorSwatchIndex { get; } = MaxColorSwatches - 1;     // the final theme color swatch is reserved to be transparent
    /// <summary>
    /// 12 - 4 = 8 user-settable theme slots, at indices 4 through 11.
    /// </summary>
    public static int MaxThemeColorSwatches { get; } = MaxColorSwatches - NumberFixedThemeColors;
    public static void ResetThemeColorsToFixedColors(string themeColorsId)
    {
        // Replaces the stored list with a new one, so references to the old list obtained earlier
        // through GetThemeColors no longer see later changes.
        _themeColorsCollection[themeColorsId] = [.. _fixedColors];
        // Pads to MaxColorSwatches, so a reset list always has 12 entries, with indices 4 to 11
        // set to UnusedColor.
        while (_themeColorsCollection[themeColorsId].Count < MaxColorSwatches)
        {
            _themeColorsCollection[themeColorsId].Add(ColorPickerShared.UnusedColor);
        }
    }

    public static void SetThemeColor(string themeColorsId, int themeColorSwatchIndex, Color color)
    {
        // Writes in place into the shared list. An unknown id throws through GetThemeColors, and
        // an index outside 0 to 11 throws from the List indexer.
        GetThemeColors(themeColorsId)[themeColorSwatchIndex] = color;
    }

    /// <summary>
    /// Sets the colors in the order given after the <see cref="NumberFixedThemeColors"/> index
    /// </summary>
    /// <param name="themeColorsId"></param>
    /// <param name="colors"></param>
    public static void SetThemeColors(string themeColorsId, List<Color> colors)
    {
        // A null argument leaves the existing theme colors untouched rather than resetting them.
        if (colors is null)
        {
            return;
        }

        ResetThemeColorsToFixedColors(themeColorsId);
        // At most 8 colors are applied. For example, 10 input colors fill slots 4 to 11 with
        // colors[0] to colors[7] and drop the last two; 3 colors fill slots 4 to 6 and leave 7 to
        // 11 as UnusedColor.
        for (int i = 0; i < colors.Count && i < MaxThemeColorSwatches; ++i)
        {
            // The offset keeps the fixed colors in slots 0 to 3. The eighth input color lands in
            // slot 11, the slot reserved for transparency.
            SetThemeColor(themeColorsId, i + NumberFixedThemeColors, colors[i]);
        }
    }

    /// <summary>
    /// Clears out the theme colors and replaces them with the classic colors
    /// </summary>
    /// <param name="themeColorsId"></param>
    public static void SetThemeColorsToClassicColors(string themeColorsId)
    {
        // The classic list also begins with the fixed colors, so slots 0 to 3 are unchanged; this
        // call also creates the entry if the id is new.
        _themeColorsCollection[themeColorsId] = [.. _classicColors];
    }

    public static List<Color> GetThemeColorsCopy(string themeColorsId)
    {
        // Color is a struct, so the new list shares nothing with the stored one, and edits to it
        // do not affect the theme.
        return [.. GetThemeColors(themeColorsId)];
    }

    /// <summary>
    /// Shifts all the colors starting at index to the left one and one empty (UnusedColor) 
    /// spot onto the end of the list
    /// for example, if you remove an element from the middle of the theme
    /// </summary>
    /// <param name="index"></param>
    public static void RemoveThemeColor(string themeColorsId, int index)
    {
        // The list is edited in place, so every picker using this theme id sees the shift.
        List<Color> colors = GetThemeColors(themeColorsId);
        // With index 5, entries 6 through 11 move to positions 5 through 10. An index of 11 or
        // more leaves the loop without moving anything.
        while (index < ThemeTransparentColorSwatchIndex)
        {
            colors[index] = colors[index + 1];
            ++index;
        }

        // only shift the last color if it's not the transparent color
        if (colors[ThemeTransparentColorSwatchIndex] != ColorPickerShared.TransparentColor)
        {
            // After the shift, slot 11 still holds its old value, which now also sits in slot 10;
            // it is cleared unless it is the transparent color.
            colors[ThemeTransparentColorSwatchIndex] = ColorPickerShared.UnusedColor;
        }
    }

    #endregion ThemeColors

    #region event handling

    private void ColorPicker_Loaded(object sender, RoutedEventArgs e)
    {
        // Mode's setter throws once IsLoaded is true, and IsLoaded is already true while Loaded
        // runs, so _internalModeSet lets this one assignment through.
        if (Mode == PickerMode.Unset)
        {
            _internalModeSet = true;
            Mode = _defaultMode ?? PickerMode.Classic;
            _internalModeSet = false;
        }

        if (ThemeColorsId == null)
        {
            ThemeColorsId = GlobalThemeColorsId;
        }

        // Reading SelectColorCommand here creates the command if needed. The ColorPalette setter
        // then pushes that command and ColorSwatches into the palette through the IColorSelector
        // and IColorVMObserver interfaces.
        if (ColorPalette == null)
        {
            ColorPalette = new ColorPaletteItemsControl() { SelectColorCommand = SelectColorCommand, ColorSwatches = ColorSwatches };
        }

        // Loaded can fire again after Unloaded, and Unloaded removes the instance, so the list
        // stays balanced.
        _instances.Add(this);

        // At this point ColorSwatches may still be the empty list from the constructor, in which
        // case this returns without changes; the swatches are rebuilt and slot 11 is set again
        // when the picker opens.
        SetupTransparentColorSwatch();

        // Only CustomColors and the classic colors are used here. Theme modes get their theme
        // swatches later from SyncColorSwatchesWithTheme when the picker opens.
        if (Mode == PickerMode.CustomColors)
        {
            InitializeColorSwatchesWithCustomColors();
        }
        else
        {
            InitializeColorSwatchesWithClassicColors();
        }

        AttachMouseHandlers();
    }

    /// <summary>
    /// Wraps each classic color in a new ColorVm, so changes to a swatch never touch
    /// _classicColors.
    /// </summary>
    private void InitializeColorSwatchesWithClassicColors()
    {
        ColorSwatches = [];
        foreach (Color color in _classicColors)
        {
            ColorSwatches.Add(new ColorVm() { Color = color });
        }
    }

    /// <summary>
    /// Unlike the classic path, this adds the same ColorVm objects the caller supplied, so edits to
    /// a swatch show up in CustomColorSwatches.
    /// </summary>
    private void InitializeColorSwatchesWithCustomColors()
    {
        ColorSwatches = [];
        if (CustomColorSwatches is null)
        {
            return;
        }
        foreach (ColorVm colorVm in CustomColorSwatches)
        {
            ColorSwatches.Add(colorVm);
        }
    }

    /// <summary>
    /// Releasing the mouse on the hue slider counts as a finished selection and raises
    /// ColorSelected.
    /// </summary>
    private void HueSlider_PreviewMouseUp(object sender, RoutedEventArgs e)
    {
        OnColorSelected();
    }

    private void ColorPicker_Unloaded(object sender, RoutedEventArgs e)
    {
        // Detaches the handlers attached by AttachMouseHandlers. Routed-event removal matches on
        // target and method, so a new delegate instance is enough.
        _popup?.RemoveHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(Popup_ThumbDragCompleted));
        if (_hueSlider != null)
        {
            _hueSlider.PreviewMouseUp -= HueSlider_PreviewMouseUp;
        }
        _ = _instances.Remove(this);
    }

    #endregion event handling

    #region ControlTemplate

    private Slider? _hueSlider;
    private Popup? _popup;

    /// <summary>
    /// The template can be applied before or after Loaded, so the handlers are attached both here
    /// and in ColorPicker_Loaded.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        _hueSlider = GetTemplateChild(NeverTranslate("PART_HueSlider")) as Slider;
        _popup = GetTemplateChild(NeverTranslate("PART_Popup")) as Popup;

        // Without a PART_Popup the handlers are not attached here, including the hue slider
        // handler; ColorPicker_Loaded still attaches whichever part was found.
        if (_popup is null)
        {
            return;
        }

        AttachMouseHandlers();
    }

    /// <summary>
    /// Removing before adding keeps exactly one subscription even though this runs from both
    /// OnApplyTemplate and ColorPicker_Loaded.
    /// </summary>
    private void AttachMouseHandlers()
    {
        if (_hueSlider != null)
        {
            _hueSlider.PreviewMouseUp -= HueSlider_PreviewMouseUp;
            _hueSlider.PreviewMouseUp += HueSlider_PreviewMouseUp;
        }
        if (_popup != null)
        {
            // DragCompleted is a bubbling routed event, so this one handler on the popup catches
            // the end of a drag on any Thumb inside it.
            _popup.RemoveHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(Popup_ThumbDragCompleted));
            _popup.AddHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(Popup_ThumbDragCompleted));
        }
    }

    private void Popup_ThumbDragCompleted(object sender, RoutedEventArgs args)
    {
        OnColorSelected();
    }

    #endregion ControlTemplate

    #region Mode

    /// <summary>
    /// Set only around the default-mode assignment in ColorPicker_Loaded, to get past the
    /// runtime-change check in Mode's setter.
    /// </summary>
    private bool _internalModeSet;
    public PickerMode Mode
    {
        get => (PickerMode)GetValue(ModeProperty);
        set
        {
            if (IsLoaded && !_internalModeSet)      // changing mode isn't supported because the event handling etc. is tied to the other mode
            {
                throw new Exception(NeverTranslate("Changing Mode at runtime is not supported"));
            }
            SetValue(ModeProperty, value);
            // IsThemeMode and ShouldShowMyColors are computed from Mode and have no change
            // notification of their own, so bindings are told here.
            OnPropertyChanged(nameof(ShouldShowMyColors));
            OnPropertyChanged(nameof(IsThemeMode));
        }
    }
    public static readonly DependencyProperty ModeProperty =
        DependencyProperty.Register(nameof(Mode),
        typeof(PickerMode),
        typeof(ColorPicker),
        new PropertyMetadata(PickerMode.Unset));

    /// <summary>
    /// -1 means this picker is not editing a theme slot, and OnThemeColorChanged then stores
    /// nothing.
    /// </summary>
    private const int _themeColorSwatchIndexUndefined = -1;
    public int ThemeColorSwatchIndex
    {
        get => (int)GetValue(ThemeColorSwatchIndexProperty);
        set => SetValue(ThemeColorSwatchIndexProperty, value);
    }

    public static readonly DependencyProperty ThemeColorSwatchIndexProperty =
        DependencyProperty.Register(nameof(ThemeColorSwatchIndex), typeof(int), typeof(ColorPicker),
            new PropertyMetadata(_themeColorSwatchIndexUndefined));

    /// <summary>
    /// Defaults to true; SelectColor reads it to decide whether choosing a swatch closes the popup.
    /// </summary>
    public bool CloseOnSwatchSelected
    {
        get => (bool)GetValue(CloseOnSwatchSelectedProperty);
        set => SetValue(CloseOnSwatchSelectedProperty, value);
    }

    public static readonly DependencyProperty CloseOnSwatchSelectedProperty =
        DependencyProperty.Register(nameof(CloseOnSwatchSelected), typeof(bool), typeof(ColorPicker),
            new PropertyMetadata(true));

    public bool IncludeTransparentSwatch
    {
        get => (bool)GetValue(IncludeTransparentSwatchProperty);
        set => SetValue(IncludeTransparentSwatchProperty, value);
    }

    public static readonly DependencyProperty IncludeTransparentSwatchProperty =
        DependencyProperty.Register(nameof(IncludeTransparentSwatch), typeof(bool), typeof(ColorPicker),
            new PropertyMetadata(false, OnIncludeTransparentSwatchChanged));

    /// <summary>
    /// Runs SetupTransparentColorSwatch again so slot 11 changes as soon as the flag is toggled.
    /// </summary>
    private static void OnIncludeTransparentSwatchChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).SetupTransparentColorSwatch();
    }
    /// <summary>
    /// Replaces swatch 11 with a new ColorVm chosen by Mode. It assumes any non-empty ColorSwatches
    /// has at least 12 entries.
    /// </summary>
    private void SetupTransparentColorSwatch()
    {
        // An empty list means no swatches have been built yet, and indexing slot 11 would throw.
        if (ColorSwatches.Count == 0)
        {
            return;
        }
        ColorVm transparentVm = new();
        switch (Mode)
        {
            // For example, with IncludeTransparentSwatch false in Classic mode, slot 11 gets
            // _lastClassicColor back, so the list again equals _classicColors.
            case PickerMode.Classic:
            case PickerMode.MyColors:           // allow picking transparent
                transparentVm.Color = IncludeTransparentSwatch ? ColorPickerShared.TransparentColor : _lastClassicColor;
                break;
            case PickerMode.ThemeSettingColor:  // don't leave it empty!
                // Shows the stored theme value for slot 11 even when transparent swatches are
                // enabled, so the color being edited for the theme is visible.
                transparentVm.Color = ThemeColors![ThemeTransparentColorSwatchIndex];
                break;
            case PickerMode.ThemeSelectingColor:
                transparentVm.Color = IncludeTransparentSwatch ? ColorPickerShared.TransparentColor : ThemeColors![ThemeTransparentColorSwatchIndex];
                break;
            // Custom swatches belong to the caller, so slot 11 is left as supplied.
            case PickerMode.CustomColors:
                return;
        }
        ColorSwatches[ThemeTransparentColorSwatchIndex] = transparentVm;
    }

    #endregion Mode

    #region Color

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    /// <summary>
    /// Binds two-way by default, so a plain binding on Color receives every color the user picks.
    /// </summary>
    public static readonly DependencyProperty ColorProperty =
        DependencyProperty.Register(nameof(Color), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.White, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

    private static void OnColorChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).OnColorChanged();
    }

    /// <summary>
    /// Pushes the new Color out to the HSB, RGB and hex properties, then updates the hue brush and,
    /// in ThemeSettingColor mode, the stored theme slot.
    /// </summary>
    protected virtual void OnColorChanged()
    {
        //convert RGB to HSB
        _shouldUpdateColor = false;     // don't let Hue, Saturation, Brightness call OnUpdateColor
        HSBColor hsb = HSBColor.FromColor(Color);

        // Saturation and Brightness are always taken from the new color. Hue is refreshed only
        // while ShouldUpdateHue is true, so clearing it keeps the current Hue when Color changes.
        Saturation = Convert.ToInt16(hsb.S);
        Brightness = Convert.ToInt16(hsb.B);
        if (ShouldUpdateHue)
        {
            Hue = Convert.ToInt16(hsb.H);
        }

        Red = Color.R;
        Green = Color.G;
        Blue = Color.B;
        // The flag is still false at this point, so OnHexColorPropertyChanged ignores this
        // assignment instead of writing the value back to Color and raising ColorSelected.
        HexColor = Color;

        // Restored before UpdateHueColor and ThemeColor run, so later edits from the user write
        // through to Color again.
        _shouldUpdateColor = true;
        UpdateHueColor();

        if (Mode == PickerMode.ThemeSettingColor)
        {
            // ThemeColor's change callback stores the value in the theme list and the visible
            // swatch.
            ThemeColor = Color;
        }
    }

    /// <summary>
    /// UnusedColor is the default, which matches the filler value in padded theme lists.
    /// </summary>
    public static readonly DependencyProperty ThemeColorProperty =
        DependencyProperty.Register(nameof(ThemeColor),
        typeof(Color),
        typeof(ColorPicker),
        new PropertyMetadata(ColorPickerShared.UnusedColor, OnThemeColorChanged));

    public Color ThemeColor
    {
        get => (Color)GetValue(ThemeColorProperty);
        set => SetValue(ThemeColorProperty, value);
    }

    private static void OnThemeColorChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).OnThemeColorChanged();
    }
    private void OnThemeColorChanged()
    {
        // Nothing is stored until a slot index has been assigned and the control is initialized.
        if (ThemeColorSwatchIndex != _themeColorSwatchIndexUndefined && IsInitialized)
        {
            // this means this is a theme color, so make sure to save the changes and render them
            ThemeColors![ThemeColorSwatchIndex] = ThemeColor;
            // The shared theme list and the swatch shown for this picker are separate objects, so
            // both are updated.
            ColorSwatches[ThemeColorSwatchIndex].Color = ThemeColor;
        }
    }
    #endregion Color

    #region Picker

    public bool IsContextMenuOpen
    {
        get => (bool)GetValue(IsContextMenuOpenProperty);
        set => SetValue(IsContextMenuOpenProperty, value);
    }

    public static readonly DependencyProperty IsContextMenuOpenProperty =
        DependencyProperty.Register(nameof(IsContextMenuOpen), typeof(bool), typeof(ColorPicker),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

    //returns true if the drop down picker is showing
    public bool IsPickerOpen
    {
        get => (bool)GetValue(IsPickerOpenProperty);
        set => SetValue(IsPickerOpenProperty, value);
    }

    public static readonly DependencyProperty IsPickerOpenProperty =
        DependencyProperty.Register(nameof(IsPickerOpen), typeof(bool), typeof(ColorPicker),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None, OnIsPickerOpen));

    /// <summary>
    /// Reacts to the popup opening or closing; the eyedropper also closes the popup, so
    /// ColorPickerEnded waits for it.
    /// </summary>
    private static void OnIsPickerOpen(object sender, DependencyPropertyChangedEventArgs e)
    {
        ColorPicker? cp = (ColorPicker)sender;
        if ((bool)e.NewValue)
        {
            // Other pickers are closed before this one's swatches are rebuilt, so only one popup
            // is open at a time.
            cp.CloseAllOtherPickers();
            cp.OnColorPickerShown();
        }
        else     // is closed          
        {
            // PickerClosed is raised on every close, even the one caused by StartEyeDropper.
            // ColorPickerEnded is raised here only when no eyedropper is running.
            cp.OnPickerClosed();

            // eye droppers will also trigger the color picker to close
            if (!cp._eyeDropperRunning)
            {
                cp.OnColorPickerHidden();
            }
        }
    }

    /// <summary>
    /// Defaults to true and is read only by bindings, not by code in this class.
    /// </summary>
    public bool ShowSwatch
    {
        get => (bool)GetValue(ShowSwatchProperty);
        set => SetValue(ShowSwatchProperty, value);
    }

    public static readonly DependencyProperty ShowSwatchProperty =
        DependencyProperty.Register(nameof(ShowSwatch), typeof(bool), typeof(ColorPicker),
            new PropertyMetadata(true));

    public bool IsHexColorMode
    {
        get => (bool)GetValue(IsHexColorModeProperty);
        set => SetValue(IsHexColorModeProperty, value);
    }

    public static readonly DependencyProperty IsHexColorModeProperty =
        DependencyProperty.Register(nameof(IsHexColorMode), typeof(bool), typeof(ColorPicker),
            new PropertyMetadata(true));

    public Color HexColor
    {
        get => (Color)GetValue(HexColorProperty);
        set => SetValue(HexColorProperty, value);
    }

    public static readonly DependencyProperty HexColorProperty =
        DependencyProperty.Register(nameof(HexColor), typeof(Color), typeof(ColorPicker),
            new PropertyMetadata(Colors.White, OnHexColorPropertyChanged));

    public bool ShowToolTip
    {
        get => (bool)GetValue(ShowToolTipProperty);
        set => SetValue(ShowToolTipProperty, value);
    }

    public static readonly DependencyProperty ShowToolTipProperty =
        DependencyProperty.Register(nameof(ShowToolTip), typeof(bool), typeof(ColorPicker),
            new PropertyMetadata(true));

    public string? AccessibilityColorLabel
    {
        get => (string?)GetValue(AccessibilityColorLabelProperty);
        set => SetValue(AccessibilityColorLabelProperty, value);
    }

    public static readonly DependencyProperty AccessibilityColorLabelProperty =
        DependencyProperty.Register(nameof(AccessibilityColorLabel), typeof(string), typeof(ColorPicker),
            new PropertyMetadata(null));


    #region HexColor

    private static void OnHexColorPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).OnHexColorPropertyChanged();
    }

    /// <summary>
    /// Runs when HexColor changes; with the guard true the change came from the hex input, not from
    /// OnColorChanged.
    /// </summary>
    private void OnHexColorPropertyChanged()
    {
        if (_shouldUpdateColor)
        {
            // there is a workaround where setting a 0 a means a transparent color
            // just for the hex textbox when both alpha and hex are 0
            Color transparent = ColorPickerShared.TransparentColor;
            // TransparentColor is a Color struct, so this changes only the local copy, which is
            // used to detect an entry whose alpha was forced to 255.
            transparent.A = 255;
            // The special case applies only when the current color is the transparent color and
            // the hex value equals it with alpha 255; any other hex value becomes the new Color.
            if (Color == ColorPickerShared.TransparentColor && HexColor == transparent)
            {
                // This assignment calls this callback again; the nested call sees HexColor equal
                // to Color and leaves Color unchanged.
                HexColor = Color;      // reset so the alpha doesn't get set to 255
            }
            else
            {
                Color = HexColor;
            }

            // Raised for every hex change while the guard is true, including the transparent-reset
            // case.
            OnColorSelected();
        }
    }
    #endregion HexColor

    /// <summary>
    /// When false, OnColorChanged leaves Hue alone, so code can change Color without moving the hue
    /// slider.
    /// </summary>
    public bool ShouldUpdateHue
    {
        get => (bool)GetValue(ShouldUpdateHueProperty);
        set => SetValue(ShouldUpdateHueProperty, value);
    }

    public static readonly DependencyProperty ShouldUpdateHueProperty =
        DependencyProperty.Register(nameof(ShouldUpdateHue), typeof(bool), typeof(ColorPicker),
            new PropertyMetadata(true));

    #region Color Bindings 

    /// <summary>
    /// Read-only brush shared through metadata as the default for every instance; it can only be
    /// changed through the key.
    /// </summary>
    public static readonly DependencyPropertyKey AllHuesGradientKey =
        DependencyProperty.RegisterReadOnly(nameof(AllHuesGradient),
        typeof(LinearGradientBrush),
        typeof(ColorPicker),
        new PropertyMetadata(DefaultHueBrush()));

    public static readonly DependencyProperty AllHuesGradientProperty = AllHuesGradientKey.DependencyProperty;
    public LinearGradientBrush AllHuesGradient => (LinearGradientBrush)GetValue(AllHuesGradientProperty);

    /// <summary>
    /// Hue here runs from 0 to 255, the same range ConstrainToRange enforces, instead of degrees.
    /// </summary>
    private static LinearGradientBrush DefaultHueBrush()
    {
        //Creates default hue brush with gradient colors. Used when in the xaml for not specifying AllHuesGradient value
        GradientStopCollection stopCollection = [];

        // 52 stops with hue i*5: i = 0 gives hue 0 and i = 51 gives hue 255.
        for (int i = 0; i <= 51; i++)
        {
            DrawColor color = new HSBColor(i * 5, 255, 255).Color;
            // 0.0196078431372549 is 1/51, so the offset falls from 1.0 at hue 0 to 0.0 at hue 255,
            // placing the highest hue at the start of the gradient. Each System.Drawing color is
            // copied into a WPF Color, alpha included.
            stopCollection.Add(new GradientStop(Color.FromArgb(color.A, color.R, color.G, color.B), 1.0 - i * 0.0196078431372549));
        }
        return new LinearGradientBrush(stopCollection, 90.0);  //Angle got by testing. Currently there is no way to specify default angle in the xaml
    }

    /// <summary>
    /// The coerce callback clamps Hue to 0 to 255 before the change callback sees it.
    /// </summary>
    public static readonly DependencyProperty HueProperty =
        DependencyProperty.Register(nameof(Hue),
        typeof(int),
        typeof(ColorPicker),
        new PropertyMetadata(0, OnHueChanged, ConstrainToRange));

    public int Hue
    {
        get => (int)GetValue(HueProperty);
        set => SetValue(HueProperty, value);
    }

    public static readonly DependencyProperty SaturationProperty =
        DependencyProperty.Register(nameof(Saturation),
        typeof(int),
        typeof(ColorPicker),
        new PropertyMetadata(0, OnSaturationOrBrightnessChanged, ConstrainToRange));

    public int Saturation
    {
        get => (int)GetValue(SaturationProperty);
        set => SetValue(SaturationProperty, value);
    }

    public static readonly DependencyProperty BrightnessProperty =
        DependencyProperty.Register(nameof(Brightness),
        typeof(int),
        typeof(ColorPicker),
        new PropertyMetadata(255, OnSaturationOrBrightnessChanged, ConstrainToRange));

    public int Brightness
    {
        get => (int)GetValue(BrightnessProperty);
        set => SetValue(BrightnessProperty, value);
    }


    private static void OnHueChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).OnHueChanged();
    }

    /// <summary>
    /// Changes from the user rebuild Color from Hue, Saturation and Brightness; values mirrored
    /// from OnColorChanged only refresh the hue brush.
    /// </summary>
    protected virtual void OnHueChanged()
    {
        if (_shouldUpdateColor)
        {
            // Color.FromRgb sets alpha to 255, so changing the hue makes the current color opaque
            // before UpdateColorWithHSB copies Color.A.
            Color = Color.FromRgb(Color.R, Color.G, Color.B);
            UpdateColorWithHSB();
        }
        // The hue brush follows Hue whether or not the guard is set.
        UpdateHueColor();
    }

    private static void OnSaturationOrBrightnessChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).OnSaturationOrBrightnessChanged();
    }

    /// <summary>
    /// Same sequence as OnHueChanged without the hue brush update. After the Color.FromRgb step the
    /// color is opaque, so a hue, saturation or brightness change also resets alpha to 255.
    /// </summary>
    protected virtual void OnSaturationOrBrightnessChanged()
    {
        if (_shouldUpdateColor)
        {
            Color = Color.FromRgb(Color.R, Color.G, Color.B);
            UpdateColorWithHSB();
        }
    }

    public static readonly DependencyPropertyKey HueColorKey =
        DependencyProperty.RegisterReadOnly(nameof(HueColor),
        typeof(SolidColorBrush),
        typeof(ColorPicker),
        new PropertyMetadata(new SolidColorBrush(Colors.Red)));

    public static readonly DependencyProperty HueColorProperty = HueColorKey.DependencyProperty;

    public SolidColorBrush HueColor
    {
        get => (SolidColorBrush)GetValue(HueColorProperty);
        private set => SetValue(HueColorKey, value);
    }

    /// <summary>
    /// Converts the three HSB properties to RGB and keeps the current alpha. Assigning Color starts
    /// OnColorChanged, which mirrors the result back with the guard cleared.
    /// </summary>
    protected virtual void UpdateColorWithHSB()
    {
        // must update the remaining groups: brightness and color
        DrawColor hsb = new HSBColor(Hue, Saturation, Brightness).Color;
        Color color = Color.FromArgb(Color.A, hsb.R, hsb.G, hsb.B);
        Color = color;
    }

    protected void UpdateHueColor()
    {
        // Full saturation and brightness give the pure hue at the current Hue, for the swatch
        // behind the saturation and brightness area.
        Color color = new HSBColor(Hue, 255, 255).Color.ConvertToMediaColor();
        HueColor = new SolidColorBrush(color);
    }

    public static readonly DependencyProperty RedProperty =
        DependencyProperty.Register(nameof(Red),
        typeof(int),
        typeof(ColorPicker),
        new PropertyMetadata(0, OnRGBChanged, ConstrainToRange));

    public int Red
    {
        get => (int)GetValue(RedProperty);
        set => SetValue(RedProperty, value);
    }

    public static readonly DependencyProperty GreenProperty =
        DependencyProperty.Register(nameof(Green),
        typeof(int),
        typeof(ColorPicker),
        new PropertyMetadata(0, OnRGBChanged, ConstrainToRange));

    public int Green
    {
        get => (int)GetValue(GreenProperty);
        set => SetValue(GreenProperty, value);
    }

    public static readonly DependencyProperty BlueProperty =
        DependencyProperty.Register(nameof(Blue),
        typeof(int),
        typeof(ColorPicker),
        new PropertyMetadata(0, OnRGBChanged, ConstrainToRange));

    public int Blue
    {
        get => (int)GetValue(BlueProperty);
        set => SetValue(BlueProperty, value);
    }

    private static void OnRGBChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)sender).OnRGBChanged();
    }
    /// <summary>
    /// A change to any channel rebuilds an opaque color from all three and reports a selection;
    /// changes mirrored from OnColorChanged are skipped.
    /// </summary>
    private void OnRGBChanged()
    {
        if (_shouldUpdateColor)
        {
            // The byte casts cannot overflow because ConstrainToRange has already clamped each
            // channel to 0 to 255.
            Color = Color.FromRgb((byte)Red, (byte)Green, (byte)Blue);
            OnColorSelected();
        }
    }

    protected static object ConstrainToRange(DependencyObject sender, object value)
    {
        // Clamps instead of rejecting: 300 becomes 255 and -5 becomes 0.
        return Math.Min(255, Math.Max(0, (int)value));
    }

    #endregion Color Bindings 

    #region ColorPaletteItems

    public static readonly DependencyProperty ColorSwatchesProperty =
        DependencyProperty.Register(nameof(ColorSwatches), typeof(ObservableCollection<ColorVm>), typeof(ColorPicker),
            new PropertyMetadata(/*default value*/ null));

    public ObservableCollection<ColorVm> ColorSwatches
    {
        get => (ObservableCollection<ColorVm>)GetValue(ColorSwatchesProperty);
        // Private, so only this class replaces the list; each replacement is forwarded to the
        // palette when it implements IColorVMObserver.
        private set
        {
            SetValue(ColorSwatchesProperty, value);
            UpdateColorPaletteColorVMObserver();
        }
    }

    public ObservableCollection<ColorVm>? CustomColorSwatches
    {
        get => (ObservableCollection<ColorVm>?)GetValue(CustomColorSwatchesProperty);
        set 
        {
            SetValue(CustomColorSwatchesProperty, value);
            // ColorSwatches is set to the same collection object, not a copy, so edits through
            // either property affect both.
            ColorSwatches = CustomColorSwatches;
        }
    }

    /// <summary>
    /// This default collection is shared by every instance through the metadata; the constructor
    /// replaces it per instance.
    /// </summary>
    public static readonly DependencyProperty CustomColorSwatchesProperty =
        DependencyProperty.Register(nameof(CustomColorSwatches), typeof(ObservableCollection<ColorVm>), typeof(ColorPicker),
            new PropertyMetadata(new ObservableCollection<ColorVm>()));

    /// <summary>
    /// Static, and raised with a null sender, because the "my colors" list is one list for the
    /// whole process.
    /// </summary>
    public static event EventHandler? MyColorsSwatchesChanged;
    /// <summary>
    /// Replacing the whole collection raises MyColorsSwatchesChanged. In-place adds and removes go
    /// through the MyColors commands, which raise it themselves.
    /// </summary>
    public static ObservableCollection<Color> MyColorsSwatches
    { 
        get => MyColorsSwatchesProperty;
        set
        {
            MyColorsSwatchesProperty = value;
            MyColorsSwatchesChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Copies the given colors into a new collection, so later changes to the source do not affect
    /// the shared list.
    /// </summary>
    public static void SetMyColors(IEnumerable<Color> colors)
    {
        MyColorsSwatches = [.. colors];
    }
   
    
    /// <summary>
    /// A plain static field, not a registered DependencyProperty, holding the shared "my colors"
    /// list.
    /// </summary>
    public static ObservableCollection<Color> MyColorsSwatchesProperty = [];

    public ObservableCollection<Button>? AddMyColorButton
    {
        get => (ObservableCollection<Button>)GetValue(AddMyColorProperty);
        set => SetValue(AddMyColorProperty, value);
    }

    public static readonly DependencyProperty AddMyColorProperty =
        DependencyProperty.Register(nameof(AddMyColorButton), typeof(ObservableCollection<Button>), typeof(ColorPicker),
            new PropertyMetadata(/*default value*/ null));

    public ControlTemplate ToggleButtonTemplate
    {
        get => (ControlTemplate)GetValue(ToggleButtonTemplateProperty);
        set => SetValue(ToggleButtonTemplateProperty, value);
    }

    public static readonly DependencyProperty ToggleButtonTemplateProperty =
        DependencyProperty.Register(nameof(ToggleButtonTemplate), typeof(ControlTemplate), typeof(ColorPicker),
            new PropertyMetadata(/*default value*/ null));

    public PopupAnimation PickerAnimation
    {
        get => (PopupAnimation)GetValue(PickerAnimationProperty);
        set => SetValue(PickerAnimationProperty, value);
    }

    public static readonly DependencyProperty PickerAnimationProperty =
        DependencyProperty.Register(nameof(PickerAnimation), typeof(PopupAnimation), typeof(ColorPicker),
            new PropertyMetadata(PopupAnimation.Fade));

    /// <summary>
    /// Whenever a palette is assigned, it receives the select command and current swatches, through
    /// whichever of IColorSelector and IColorVMObserver it implements.
    /// </summary>
    public FrameworkElement ColorPalette
    {
        get => (FrameworkElement)GetValue(ColorPaletteProperty);
        set
        {
            SetValue(ColorPaletteProperty, value);
            UpdateColorPaletteSelectColorCommand();
            UpdateColorPaletteColorVMObserver();
        }
    }

    public static readonly DependencyProperty ColorPaletteProperty =
        DependencyProperty.Register(nameof(ColorPalette), typeof(FrameworkElement), typeof(ColorPicker), 
            new PropertyMetadata(null));

    #region update color palette

    /// <summary>
    /// Palettes that do not implement IColorSelector are left alone; SelectColorCommand's getter
    /// also calls this when it first creates the command.
    /// </summary>
    private void UpdateColorPaletteSelectColorCommand()
    {
        if (ColorPalette is not IColorSelector colorSelector)
        {
            return;
        }
        colorSelector.SelectColorCommand = SelectColorCommand;
    }

    private void UpdateColorPaletteColorVMObserver()
    {
        if (ColorPalette is not IColorVMObserver colorVMObserver)
        {
            return;
        }
        colorVMObserver.ColorSwatches = ColorSwatches;
    }
    #endregion update color palette
    #endregion ColorPaletteItems

    #endregion Picker

    #region open/close pickers

    /// <summary>
    /// Marks the end of a picking session, covering both the popup and any eyedropper started from
    /// it.
    /// </summary>
    private void OnColorPickerHidden()
    {
        ColorPickerEnded?.Invoke(this, new EventArgs());
    }
    /// <summary>
    /// Each time a new set of colors are shown, create a separate colorvm list
    /// so the theme colors aren't shared by referece
    /// </summary>
    private void SyncColorSwatchesWithTheme()
    {
        // With no theme lists at all, or no id, the existing swatches are left as they are.
        if (_themeColorsCollection.Count == 0 || string.IsNullOrWhiteSpace(ThemeColorsId))
        {
            return;
        }
        // The new ColorVm objects carry copies of the theme colors; changes reach the theme list
        // only through OnThemeColorChanged.
        ColorSwatches = [];
        foreach (Color color in GetThemeColors(ThemeColorsId)!)
        {
            ColorSwatches.Add(new ColorVm() { Color = color });
        }
    }

    /// <summary>
    /// Rebuilds the swatches from the source selected by Mode each time the popup opens, so theme
    /// or custom edits made elsewhere show up.
    /// </summary>
    private void OnColorPickerShown()
    {
        ColorPickerStarted?.Invoke(this, new EventArgs());

        // make this color in pallate, or if not, initialize the color swatches collection
        if (IsThemeMode)
        {
            SyncColorSwatchesWithTheme();
        }
        else if (Mode == PickerMode.CustomColors)
        {
            InitializeColorSwatchesWithCustomColors();
        }
        else
        {
            InitializeColorSwatchesWithClassicColors();
        }

        // Runs after the rebuild because each rebuild replaces slot 11 with the plain source
        // value.
        SetupTransparentColorSwatch();
    }

    private void OnPickerClosed()
    {
        PickerClosed?.Invoke(this, EventArgs.Empty);
    }

    private void OnColorSelected()
    {
        ColorSelected?.Invoke(this, EventArgs.Empty);
    }

    private void OnEyeDropperOpened()
    {
        EyeDropperOpened?.Invoke(this, new EventArgs());
    }

    private void OnEyeDropperClosed()
    {
        EyeDropperClosed?.Invoke(this, new EventArgs());
    }

    private void CloseAllOtherPickers()
    {
        // ToList takes a snapshot first, so closing pickers does not change _instances while it is
        // being enumerated.
        _instances.Where(x => !Equals(x, this)).ToList().ForEach(x => x.IsPickerOpen = false);
    }
    #endregion open/close pickers

    #region SelectColor Command

    private ICommand? _selectColorCommand;
    /// <summary>
    /// Created on first read; canExecute always returns true.
    /// </summary>
    public ICommand SelectColorCommand
    {
        get
        {
            if (_selectColorCommand == null)
            {
                // ColorPalette may still be null here; the ColorPalette setter pushes the command
                // once a palette is assigned.
                _selectColorCommand = new WPFCommonViewModel.Command.RelayCommand<Color>(SelectColor, (x) => true);
                UpdateColorPaletteSelectColorCommand();
            }
            return _selectColorCommand;
        }
    }

    /// <summary>
    /// Runs when a swatch is chosen in the palette.
    /// </summary>
    private void SelectColor(Color color)
    {
        Color = color;
        OnColorSelected();
        // CloseOnSwatchSelected defaults to true; closing runs OnIsPickerOpen's close path, which
        // raises PickerClosed and ColorPickerEnded.
        if (CloseOnSwatchSelected)
        {
            IsPickerOpen = false;
        }
    }

    #endregion SelectColor Command

    #region MyColors

    private ICommand? _addMyColorCommand;
    /// <summary>
    /// The command parameter is the ScrollViewer that shows the "my colors" list.
    /// </summary>
    public ICommand AddMyColorCommand => _addMyColorCommand ??= new WPFCommonViewModel.Command.RelayCommand<ScrollViewer>(AddCurrentColorToMyColors);

    private void AddCurrentColorToMyColors(ScrollViewer scrollViewer)
    {
        // Duplicates are ignored, so each color appears at most once in the shared list.
        if (!MyColorsSwatches.Contains(Color))
        {
            // Scrolls before adding, so the viewer is near the position where the new entry
            // appears.
            scrollViewer.ScrollToBottom();
            MyColorsSwatches.Add(Color);
            // Raised by hand because Add does not go through the MyColorsSwatches setter.
            MyColorsSwatchesChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    private ICommand? _deleteMyColorCommand;
    public ICommand DeleteMyColorCommand => _deleteMyColorCommand ??= new WPFCommonViewModel.Command.RelayCommand<Color>(DeleteMyColor);

    private void DeleteMyColor(Color color)
    {
        // Removing a color that is not in the list does nothing, but the change event is still
        // raised.
        MyColorsSwatches.Remove(color);
        MyColorsSwatchesChanged?.Invoke(null, EventArgs.Empty);
    }
    #endregion MyColors

    #region EyeDroppers

    /// <summary>
    /// The color to restore if the eyedropper is cancelled.
    /// </summary>
    private Color _previousColor;
    private EyedropperTransparentWindow? _transparentWindow;
    private Window? _colorToolTipWindow;
    private WPFCommonControls.Resources.EyeDropperInfo? _eyeDropperInfo;

    /// <summary>
    /// True from StartEyeDropper until TransparentWindowClosed, so the popup closing meanwhile does
    /// not raise ColorPickerEnded.
    /// </summary>
    private bool _eyeDropperRunning = false;
    private void StartEyeDropper()
    {
        // Set before IsPickerOpen is cleared below, because OnIsPickerOpen checks this flag.
        _eyeDropperRunning = true;
        // A borderless, transparent, topmost window that takes no hit tests, with this picker as
        // DataContext so its content can bind to the hovered Color.
        _colorToolTipWindow = new Window()
        {
            WindowStyle = WindowStyle.None,
            AllowsTransparency = true,
            Background = Brushes.Transparent,
            Topmost = true,
            ShowInTaskbar = false,
            DataContext = this,
            IsHitTestVisible = false,
            SizeToContent = SizeToContent.WidthAndHeight,
        };
        _transparentWindow = new EyedropperTransparentWindow();
        _transparentWindow.CancelSelectColor += TransparentWindowCancelSelectColor;
        _transparentWindow.HoverColor += TransparentWindowHoverColor;
        _transparentWindow.Closed += TransparentWindowClosed;
        _eyeDropperInfo = new WPFCommonControls.Resources.EyeDropperInfo() { Visibility = Visibility.Visible };
        _colorToolTipWindow.Content = _eyeDropperInfo;
        // Keeps the tooltip window from taking focus from the eyedropper window when shown.
        _colorToolTipWindow.ShowActivated = false;

        // Taken before either window is shown, so a cancel restores the color in effect when the
        // eyedropper started.
        _previousColor = Color;
        _colorToolTipWindow.Show();
        _transparentWindow.Show();

        OnEyeDropperOpened();

        // Closes the popup while the eyedropper runs; the session-end event is held back until
        // TransparentWindowClosed.
        IsPickerOpen = false;
    }
    /// <summary>
    /// Restores the color saved in StartEyeDropper.
    /// </summary>
    private void TransparentWindowCancelSelectColor(object? sender, EventArgs e)
    {
        Color = _previousColor;
    }

    /// <summary>
    /// Each hover event sets Color, so all bound editors show the hovered color immediately.
    /// </summary>
    private void TransparentWindowHoverColor(object? sender, EyedropperTransparentWindow.HoverColorArgs e)
    {
        Color = e.color;
        // Hands the reported hover position to MoveWindow for the tooltip window.
        _colorToolTipWindow!.MoveWindow(e.position.X, e.position.Y);
    }

    /// <summary>
    /// Cleans up after the eyedropper window closes, whether a color was picked or the pick was
    /// cancelled.
    /// </summary>
    private void TransparentWindowClosed(object? sender, EventArgs e)
    {
        _eyeDropperInfo = null;
        _transparentWindow = null;
        _colorToolTipWindow!.Close();

        // Cleared before the events below, so handlers see the eyedropper as finished.
        _eyeDropperRunning = false;

        OnEyeDropperClosed();
        // Raised after a cancel too, when Color has already been restored to _previousColor.
        OnColorSelected();
        // If the popup was reopened during the eyedropper, the session continues; ColorPickerEnded
        // then comes from the popup's own close.
        if (!IsPickerOpen)
        {
            OnColorPickerHidden();
        }
    }

    private ICommand? _startEyeDropperCommand;
    /// <summary>
    /// Can always execute; each run creates a fresh pair of windows.
    /// </summary>
    public ICommand StartEyeDropperCommand => _startEyeDropperCommand ??= new WPFCommonViewModel.Command.RelayCommand(StartEyeDropper, () => true);
    #endregion EyeDroppers

}
