// Revit API stand-in (host program): a ribbon item with text and images.
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonButton : RibbonItem
    {
        private ImageSource image, largeImage;
        public ImageSource Image { get => image; set { image = value; if (Mirror != null) Mirror.Image = value; } }
        public ImageSource LargeImage { get => largeImage; set { largeImage = value; if (Mirror != null) Mirror.LargeImage = value; } }
    }
}
