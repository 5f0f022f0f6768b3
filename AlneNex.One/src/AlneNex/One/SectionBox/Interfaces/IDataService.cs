/*
 * Section-box data contract over a DocumentContext: it lists views as ViewInfo and reports the
 * unit symbol, whether the active view is 3D, and the active view's name.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.SectionBox.Models;
using System.Collections.ObjectModel;

namespace AlneNex.One.SectionBox.Interfaces;
public interface IDataService
{
    DocumentContext Context { get; set; }
    ObservableCollection<ViewInfo> GetViews();
    string GetUnitSymbol();
    bool IsActiveView3D();
    string GetActiveViewName();
}
