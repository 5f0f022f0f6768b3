/*
 * Describes a font by its name, size, bold, italic and underline flags and its color, with some
 * defaults set in the constructor.
 */
using System.Drawing;

namespace Support
{
    internal class FontDescriptor
    {
        private string name;
        private double size;
        private bool isBold;
        private bool isItalic;
        private bool isUnderlined;
        private Color fontColor;
        
        /// <summary>
        /// Only Name and FontColor get defaults, Arial and black. Size stays 0 and the three style
        /// flags stay false until set, so a caller that never sets Size gets a font of size zero.
        /// </summary>
        public FontDescriptor()
        {
            Name = "Arial";
            FontColor = Color.Black;
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public double Size
        {
            get { return size; }
            set { size = value; }
        }
        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; }
        }
        public bool IsItalic
        {
            get { return isItalic; }
            set { isItalic = value; }
        }
        public bool IsUnderlined
        {
            get { return isUnderlined; }
            set { isUnderlined = value; }
        }
        public Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }
    }
}
