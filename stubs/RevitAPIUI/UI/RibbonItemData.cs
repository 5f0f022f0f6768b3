// Revit API stand-in (host program): what a ribbon item is made from.
namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; } = string.Empty;
        public string LongDescription { get; set; } = string.Empty;
        public System.Windows.Media.ImageSource ToolTipImage { get; set; }
        internal ContextualHelp ContextualHelp { get; private set; }
        public void SetContextualHelp(ContextualHelp contextualHelp) { ContextualHelp = contextualHelp; }
        public ContextualHelp GetContextualHelp() => ContextualHelp;
    }
}
