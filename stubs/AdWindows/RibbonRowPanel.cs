// AdWindows stand-in (host program, Autodesk.Windows ribbon): a column of stacked ribbon items.
namespace Autodesk.Windows
{
    public class RibbonRowPanel : RibbonItem, IRibbonContentUid
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }
}
