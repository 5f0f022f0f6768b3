// AdWindows stand-in (host program, Autodesk.Windows ribbon): a ribbon panel; its items are in its Source.
namespace Autodesk.Windows
{
    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; } = new RibbonPanelSource();
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public System.Windows.Media.Brush CustomPanelBackground { get; set; }

        /// <summary>The item with the id, searched in row panels and split buttons too when searchRecursive.</summary>
        public RibbonItem FindItem(string id, bool searchRecursive) => Find(Source.Items, id, searchRecursive);

        private static RibbonItem Find(RibbonItemCollection items, string id, bool recursive)
        {
            foreach (var item in items)
            {
                if (item.Id == id) return item;
                if (recursive && item is IRibbonContentUid container && Find(container.Items, id, true) is RibbonItem found) return found;
            }
            return null;
        }
    }
}
