// AdWindows stand-in (host program, Autodesk.Windows ribbon): an item of the ribbon.
using System.Windows.Media;

namespace Autodesk.Windows
{
    public class RibbonItem
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public object ToolTip { get; set; }
        public bool ShowText { get; set; } = true;
        public bool ShowImage { get; set; } = true;
        public RibbonItemSize Size { get; set; } = RibbonItemSize.Standard;
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
        public object Tag { get; set; }
    }
}
