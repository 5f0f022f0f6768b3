// Revit API stand-in (host program): a pull-down whose face runs its current button.
namespace Autodesk.Revit.UI
{
    public class SplitButton : PulldownButton
    {
        private PushButton current;
        public override RibbonItemType ItemType => RibbonItemType.SplitButton;
        public bool IsSynchronizedWithCurrentItem { get; set; } = true;
        public PushButton CurrentButton { get => current ?? (buttons.Count > 0 ? buttons[0] : null); set => current = value; }
    }
}
