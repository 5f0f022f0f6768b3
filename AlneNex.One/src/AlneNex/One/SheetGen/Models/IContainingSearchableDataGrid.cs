/*
 * Searchable grid contract: SearchTextFilter has the Predicate<object> shape that
 * ICollectionView.Filter expects.
 */
using System.ComponentModel;

namespace AlneNex.One.SheetGen.Models;
public interface IContainingSearchableDataGrid
{
    ICollectionView SheetsView { get; set; }
    string SearchText { get; set; }

    void RefreshSheets();
    bool SearchTextFilter(object o);
}
