/*
 * Serializable RGBA color with int channels that converts to a WPF Color. Alpha starts at 255, so
 * only the Color constructor yields a non-opaque value.
 */
using System;
using System.Windows.Media;


namespace SnagitCommonDotNet
{
    [Serializable]
    public class InteropColor
    {
        public InteropColor() : this(0, 0, 0)
        {
        }

        public InteropColor(Color color) : this(color.R, color.G, color.B)
        {
            this.Alpha = color.A;
        }

        public int Red
        {
            get; set;
        }
        public int Green
        {
            get; set;
        }
        public int Blue
        {
            get; set;
        }
        public int Alpha
        {
            get; set;
        } = 0xFF;

        public InteropColor(int r, int g, int b)
        {
            this.Red = r;
            this.Green = g;
            this.Blue = b;
        }

        public Color ToColor()
        {
            // Each channel is cast to byte, so only values from 0 to 255 survive intact; in an
            // unchecked context, 300 becomes 44.
            return new Color() { R = ((byte)Red), G = ((byte)Green), B = ((byte)Blue), A = ((byte)Alpha) };
        }

    }
}
