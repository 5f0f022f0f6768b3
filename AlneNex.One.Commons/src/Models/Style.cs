/*
 * Cell style made of a background color, a font and a wrap-text flag.
 */
using System.Drawing;

namespace AlneNex.One.Commons.Models
{
    public class Style
    {
        private Color _color;
        private FontInfo _font;
        private bool _wrapText;

        public Style()
        {
            // Color.Empty marks the background as unset, and the font starts at FontInfo's
            // defaults.
            this._color = Color.Empty;
            this._font = new FontInfo();
        }

        public Color Color { get => _color; set => _color = value; }
        public FontInfo Font { get => _font; set => _font = value; }
        public bool WrapText { get => _wrapText; set => _wrapText = value; }
    }
}
