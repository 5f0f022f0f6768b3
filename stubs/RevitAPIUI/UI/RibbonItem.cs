// Revit API stand-in (host program): an item added to a ribbon panel.
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItem
    {
        private Autodesk.Windows.RibbonItem mirror;
        private string toolTip = string.Empty;
        private bool enabled = true, visible = true;

        public string Name { get; internal set; }
        public string ItemText { get; set; }
        public string ToolTip { get => toolTip; set { toolTip = value; if (mirror != null) mirror.ToolTip = value; } }
        public string LongDescription { get; set; } = string.Empty;
        internal object ToolTipImageObject;
        public ImageSource ToolTipImage { get => (ImageSource)ToolTipImageObject; set => ToolTipImageObject = value; }
        public bool Enabled { get => enabled; set { enabled = value; if (mirror != null) mirror.IsEnabled = value; } }
        public bool Visible { get => visible; set { visible = value; if (mirror != null) mirror.IsVisible = value; } }
        public abstract RibbonItemType ItemType { get; }
        public RibbonPanel Panel { get; internal set; }
        public bool IsStacked { get; internal set; }
        private ContextualHelp help;
        public void SetContextualHelp(ContextualHelp contextualHelp) { help = contextualHelp; }
        public ContextualHelp GetContextualHelp() => help;

        internal static RibbonItem From(RibbonItemData data, RibbonPanel panel)
        {
            RibbonItem item = data switch
            {
                SplitButtonData _ => new SplitButton(),
                PulldownButtonData _ => new PulldownButton(),
                PushButtonData push => new PushButton { AssemblyName = push.AssemblyName, ClassName = push.ClassName, AvailabilityClassName = push.AvailabilityClassName },
                _ => throw new Exceptions.ArgumentException("This kind of item can't be added here."),
            };
            item.Name = data.Name;
            item.Panel = panel;
            item.toolTip = data.ToolTip;
            item.LongDescription = data.LongDescription;
            item.ToolTipImageObject = data.ToolTipImageObject;
            item.help = data.GetContextualHelp();
            if (data is ButtonData button && item is RibbonButton rb) { item.ItemText = button.Text; rb.ImageObject = button.ImageObject; rb.LargeImageObject = button.LargeImageObject; }
            return item;
        }

        internal Autodesk.Windows.RibbonItem AdWindowsItem(string id)
        {
            mirror = this is PulldownButton ? new Autodesk.Windows.RibbonSplitButton() : new Autodesk.Windows.RibbonButton();
            mirror.Id = id; mirror.Name = Name; mirror.Text = ItemText; mirror.ToolTip = ToolTip;
            if (this is RibbonButton rb && (rb.ImageObject != null || rb.LargeImageObject != null)) rb.MirrorImages();
            return mirror;
        }

        internal Autodesk.Windows.RibbonItem Mirror => mirror;
    }
}
