using System;

namespace WPFCommonControls
{
    /// <summary>A colour as hue (a full turn over 0-255), saturation and brightness (all 0-255).</summary>
    public class HSBColor
    {
        public HSBColor(float h, float s, float b)
        {
            H = h;
            S = s;
            B = b;
        }

        public float H { get; }

        public float S { get; }

        public float B { get; }

        public System.Drawing.Color Color
        {
            get
            {
                double v = B / 255.0;
                double s = S / 255.0;
                if (s <= 0)
                    return System.Drawing.Color.FromArgb(255, ToByte(v), ToByte(v), ToByte(v));

                double h = (H % 255 + 255) % 255 / 255.0 * 6;
                int sector = (int)Math.Floor(h);
                double f = h - sector;
                double p = v * (1 - s);
                double q = v * (1 - s * f);
                double t = v * (1 - s * (1 - f));
                switch (sector)
                {
                    case 0: return FromRgb(v, t, p);
                    case 1: return FromRgb(q, v, p);
                    case 2: return FromRgb(p, v, t);
                    case 3: return FromRgb(p, q, v);
                    case 4: return FromRgb(t, p, v);
                    default: return FromRgb(v, p, q);
                }
            }
        }

        public static HSBColor FromColor(System.Windows.Media.Color color) => FromRgb(color.R, color.G, color.B);

        internal static HSBColor FromRgb(int r, int g, int b)
        {
            int max = Math.Max(r, Math.Max(g, b));
            int min = Math.Min(r, Math.Min(g, b));
            float delta = max - min;
            float hue = 0;
            if (delta > 0)
            {
                if (max == r)
                    hue = 60 * ((g - b) / delta);
                else if (max == g)
                    hue = 60 * ((b - r) / delta + 2);
                else
                    hue = 60 * ((r - g) / delta + 4);
                if (hue < 0)
                    hue += 360;
            }
            float saturation = max == 0 ? 0 : delta * 255 / max;
            return new HSBColor(hue * 255 / 360, saturation, max);
        }

        private static System.Drawing.Color FromRgb(double r, double g, double b) =>
            System.Drawing.Color.FromArgb(255, ToByte(r), ToByte(g), ToByte(b));

        private static int ToByte(double value) => (int)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
    }
}
