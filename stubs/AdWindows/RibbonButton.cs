// AdWindows stand-in (host program, Autodesk.Windows ribbon): a button of the ribbon.
namespace Autodesk.Windows
{
    public class RibbonButton : RibbonItem { }
}
