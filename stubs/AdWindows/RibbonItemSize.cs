// AdWindows stand-in (host program, Autodesk.Windows ribbon): how large a ribbon item is drawn.
namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard = 0, Large = 1 }
}
