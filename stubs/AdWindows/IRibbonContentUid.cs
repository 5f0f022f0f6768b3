// AdWindows stand-in (host program, Autodesk.Windows ribbon): an item that holds other items (row panels, split buttons).
namespace Autodesk.Windows
{
    public interface IRibbonContentUid
    {
        RibbonItemCollection Items { get; }
    }
}
