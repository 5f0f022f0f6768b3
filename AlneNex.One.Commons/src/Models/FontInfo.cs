/*
 * Font settings for a cell or a run of text: a font name, a size, bold, italic and underline
 * flags, and a System.Drawing color.
 */
using System.Drawing;

namespace AlneNex.One.Commons.Models
{
    public class FontInfo
    {
        private string _name;
        private float _size;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderlined;
        private Color _color;

        public FontInfo()
        {
            // Defaults are Calibri at size 11 in black text; bold, italic and underline start
            // false.
            this._name = "Calibri";
            this._color = Color.Black;
            this._size = 11;
        }

        public string Name { get => _name; set => _name = value; }
        public float Size { get => _size; set => _size = value; }
        public bool IsBold { get => _isBold; set => _isBold = value; }
        public bool IsItalic { get => _isItalic; set => _isItalic = value; }
        public bool IsUnderlined { get => _isUnderlined; set => _isUnderlined = value; }
        public Color Color { get => _color; set => _color = value; }
    }
}
