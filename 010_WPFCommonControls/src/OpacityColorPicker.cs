using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls
{
    public class OpacityColorPicker : ColorPicker
    {
        static OpacityColorPicker()
        {
            // Default 0 means a picker whose opacity is never set produces fully transparent
            // colors.
            ColorOpacityProperty =
                DependencyProperty.Register("ColorOpacity",
                                            typeof (int),
                                            typeof (OpacityColorPicker),
                                            new PropertyMetadata(0, OnColorOpacityChanged, ConstrainToRange));

            DefaultStyleKeyProperty.OverrideMetadata(typeof (OpacityColorPicker),
                                                     new FrameworkPropertyMetadata(typeof (OpacityColorPicker)));
        }

        public static readonly DependencyProperty ColorOpacityProperty;

        public int ColorOpacity
        {
            get { return (int) GetValue(ColorOpacityProperty); }
            set { SetValue(ColorOpacityProperty, value); }
        }

        private static void OnColorOpacityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var colorPicker = (OpacityColorPicker) sender;
            colorPicker.OnColorOpacityChanged();
        }

        private void OnColorOpacityChanged()
        {
            if (ShouldUpdateColor)
                UpdateColorWithHSB();
        }

        protected override void OnHueChanged()
        {
            if (ShouldUpdateColor)
                UpdateColorWithHSB();

            UpdateHueColor();
        }

        protected override void OnSaturationOrBrightnessChanged()
        {
            if (ShouldUpdateColor)
                UpdateColorWithHSB();
        }

        protected override void UpdateColorWithHSB()
        {
            System.Drawing.Color c = new HSBColor(Hue, Saturation, Brightness).Color;

            // The byte cast relies on ConstrainToRange holding ColorOpacity within 0 to 255; the
            // alpha comes from ColorOpacity, not from HSB.
            var color = System.Windows.Media.Color.FromArgb((byte) ColorOpacity, c.R, c.G, c.B);
            Color = color;
        }


        protected override void OnColorChanged()
        {
            // Cleared while the parts are copied back, so each Saturation, Brightness, Hue or
            // opacity change does not rebuild Color from half-updated values and recurse.
            ShouldUpdateColor = false;
            var hsb = HSBColor.FromColor(Color);
            Saturation = Convert.ToInt16(hsb.S);
            Brightness = Convert.ToInt16(hsb.B);

            // Hue is only taken from the color when allowed, since a gray or black color gives no
            // meaningful hue.
            if (ShouldUpdateHue)
                Hue = Convert.ToInt16(hsb.H);

            ColorOpacity = Color.A;
            Red = Color.R;
            Green = Color.G;
            Blue = Color.B;
            HexColor = Color;


            ShouldUpdateColor = true;
            // Only the hue swatch is refreshed; Color already holds the new opacity and is kept
            // exactly as set.
            UpdateHueColor();
        }
    }
}
