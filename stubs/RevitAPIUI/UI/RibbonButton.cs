// Revit API stand-in (host program): a ribbon item with text and images.
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonButton : RibbonItem
    {
        internal object ImageObject, LargeImageObject;
        public ImageSource Image { get => (ImageSource)ImageObject; set { ImageObject = value; if (Mirror != null) Mirror.Image = value; } }
        public ImageSource LargeImage { get => (ImageSource)LargeImageObject; set { LargeImageObject = value; if (Mirror != null) Mirror.LargeImage = value; } }

        internal void MirrorImages()
        {
            Mirror.Image = (ImageSource)ImageObject;
            Mirror.LargeImage = (ImageSource)LargeImageObject;
        }
    }
}
