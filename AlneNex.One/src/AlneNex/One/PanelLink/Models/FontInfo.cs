/*
 * Carries the text and fill formatting for one cell: style flags, text colour, size, font name,
 * fill pattern and fill colour, and text orientation.
 */
using System.Drawing;

namespace AlneNex.One.PanelLink.Models
{
    public class FontInfo
    {
        public FontInfo()
        {
            // Only the name and fill pattern get defaults, so size starts at zero and both colours
            // start empty.
            this.Name = "Arial";
            this.FillPattern = "Solid";
        }
        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsUnderLine { get; set; }

        public Color Color { get; set; }

        public float Size { get; set; }

        public string Name { get; set; }

        public string FillPattern { get; set; }

        public Color FillColor { get; set; }

        public int TextOrientation { get; set; }
    }
}
