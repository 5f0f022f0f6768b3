// AdWindows stand-in (host program, Autodesk.Windows ribbon): a split or pull-down button of the ribbon.
namespace Autodesk.Windows
{
    public class RibbonSplitButton : RibbonButton, IRibbonContentUid
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public RibbonItem Current { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; } = true;
    }
}
