// AdWindows stand-in (host program, Autodesk.Windows ribbon): the items of a panel, row or split button.
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
    public class RibbonItemCollection : ObservableCollection<RibbonItem> { }
}
