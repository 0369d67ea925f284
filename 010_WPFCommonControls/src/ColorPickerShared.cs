/*
 * Holds two colors that are both fully transparent and differ only in RGB, so a real transparent
 * choice and an unused slot can be told apart.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WPFCommonControls;

[TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
[TemplatePart(Name = "PART_ColorPickerButton", Type = typeof(ToggleButton))]
[TemplatePart(Name = "PART_HueSlider", Type = typeof(Slider))]
[TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
public static class ColorPickerShared
{
    public static Color TransparentColor { get; } = Color.FromArgb(0, 255, 255, 255);
    /// <summary>
    /// Color equality compares all four channels, so TransparentColor never matches this value.
    /// </summary>
    public static Color UnusedColor { get; } = Color.FromArgb(0, 0, 0, 0);
}
