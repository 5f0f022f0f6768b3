// AdWindows stand-in (host program, Autodesk.Windows ribbon): the title and items of a ribbon panel.
namespace Autodesk.Windows
{
    public class RibbonPanelSource
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }
}
