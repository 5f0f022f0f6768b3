// AdWindows stand-in (host program, Autodesk.Windows ribbon): a ribbon tab and its panels.
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
    public class RibbonTab
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string AutomationName { get; set; } = string.Empty;
        public bool IsVisible { get; set; } = true;
        public bool IsActive { get; set; }
        public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
    }
}
