/*
 * Holds one picture together with the height and width to draw it at.
 */
using System.Drawing;

namespace AlneNex.One.PanelLink.Models
{
    public class ImageInfo
    {
        public ImageInfo()
        {

        }

        public Image Image { get; set; }
        public double ImageHeight { get; set; }
        public double ImageWidth { get; set; }
    }
}
