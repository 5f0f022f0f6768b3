// Replacement for netDxf (outside library, not served): an AutoCAD colour, a palette index (ACI) or a true colour with its nearest index.
using System;
using System.Drawing;

namespace netDxf
{
    public class AciColor
    {
        private short index;

        public AciColor(short index) => Index = index;

        public AciColor(Color color) : this(color.R, color.G, color.B) { }

        /// <summary>A true colour from red, green and blue fractions (0 to 1).</summary>
        public AciColor(double r, double g, double b)
            : this((byte)Math.Round(r * 255), (byte)Math.Round(g * 255), (byte)Math.Round(b * 255)) { }

        private AciColor(byte r, byte g, byte b)
        {
            index = NearestIndex(r, g, b);
            R = r;
            G = g;
            B = b;
            UseTrueColor = true;
        }

        public static AciColor ByLayer => new AciColor(256);
        public static AciColor Default => new AciColor(7);

        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        /// <summary>True when the colour was given as red, green and blue rather than as an index.</summary>
        public bool UseTrueColor { get; private set; }

        public bool IsByLayer => index == 256;

        /// <summary>The palette index (1 to 255; 0 by block, 256 by layer). Setting it drops a true colour.</summary>
        public short Index
        {
            get => index;
            set
            {
                if (value < 0 || value > 256) throw new ArgumentOutOfRangeException(nameof(value));
                index = value;
                var rgb = value >= 1 && value <= 255 ? Palette(value) : Color.Black;
                (R, G, B) = (rgb.R, rgb.G, rgb.B);
                UseTrueColor = false;
            }
        }

        /// <summary>The true colour as DXF group 420 stores it: 0xRRGGBB.</summary>
        public int ToTrueColor() => (R << 16) | (G << 8) | B;

        public static AciColor FromTrueColor(int value) => new AciColor((byte)(value >> 16), (byte)(value >> 8), (byte)value);

        public Color ToColor() => Color.FromArgb(R, G, B);

        /// <summary>
        /// The AutoCAD palette, computed (close to the published one): 1-9 fixed colours, 10-249 24 hues of 15 degrees at five brightnesses,
        /// each full and half saturated, 250-255 greys.
        /// </summary>
        public static Color Palette(short i)
        {
            Color[] fixedColors =
            {
                Color.Black, Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
                Color.FromArgb(0, 255, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255),
                Color.FromArgb(255, 255, 255), Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192)
            };
            int[] greys = { 51, 80, 105, 130, 190, 255 };
            int[] brightness = { 255, 165, 127, 76, 38 };
            if (i < 10) return fixedColors[i];
            if (i >= 250) return Color.FromArgb(greys[i - 250], greys[i - 250], greys[i - 250]);
            var hue = (i / 10 - 1) * 15.0;
            var high = brightness[i % 10 / 2];
            var low = i % 2 == 1 ? high / 2.0 : 0;
            double Channel(double offset)
            {
                var h = ((hue - offset) % 360 + 360) % 360;
                var k = h <= 60 || h >= 300 ? 1 : h < 120 ? (120 - h) / 60 : h > 240 ? (h - 240) / 60 : 0;
                return low + (high - low) * k;
            }
            return Color.FromArgb((int)Math.Round(Channel(0)), (int)Math.Round(Channel(120)), (int)Math.Round(Channel(240)));
        }

        private static short NearestIndex(byte r, byte g, byte b)
        {
            short best = 7;
            var bestDistance = double.MaxValue;
            for (short i = 1; i <= 255; i++)
            {
                var c = Palette(i);
                var distance = Math.Pow(c.R - r, 2) + Math.Pow(c.G - g, 2) + Math.Pow(c.B - b, 2);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                }
            }
            return best;
        }
    }
}
