// Revit API stand-in (host program): what a ribbon item is made from.
// Images are kept as object so that no WPF type is loaded unless a caller sets or reads one.
namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; } = string.Empty;
        public string LongDescription { get; set; } = string.Empty;
        internal object ToolTipImageObject;
        public System.Windows.Media.ImageSource ToolTipImage { get => (System.Windows.Media.ImageSource)ToolTipImageObject; set => ToolTipImageObject = value; }
        internal ContextualHelp ContextualHelp { get; private set; }
        public void SetContextualHelp(ContextualHelp contextualHelp) { ContextualHelp = contextualHelp; }
        public ContextualHelp GetContextualHelp() => ContextualHelp;
    }
}
