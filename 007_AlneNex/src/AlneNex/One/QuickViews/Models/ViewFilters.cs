/*
 * Recomputes which selection item a filter shows as selected after its ticks change; it acts on
 * the filter passed in, not on this instance.
 */
using AlneNex.One.Commons.Models.Filter;
using AlneNex.One.SheetGen.Models;

using System.Linq;

namespace AlneNex.One.QuickViews.Models;
public class ViewFilters : ViewFilter
{
    public ViewFilters()
    {
    }
    public void ChangeInFilter(ViewFilters viewFilter)
    {
        // Nothing ticked leaves all states unchanged; indices 0 and 3 require at least four items.
        if (!viewFilter.SelectionItems.Any(a => a.IsTicked)) return;
        viewFilter.SelectionItems[0].IsEnabled = true;
        viewFilter.SelectionItems[3].IsEnabled = false;
        // Exactly three ticked picks item 0; otherwise the first ticked item with a nonzero Count
        // is picked; otherwise item 3 is picked and item 0 is disabled.
        if (viewFilter.SelectionItems.Count(a => a.IsTicked) == 3)
        {
            viewFilter.SelectedSelectionItem = viewFilter.SelectionItems[0];
            viewFilter.SelectionItems[0].IsEnabled = true;
            viewFilter.SelectedIndex = 0;
        }
        else if (viewFilter.SelectionItems.Any(_ => _.IsTicked && _.Count != 0))
        {
            viewFilter.SelectedSelectionItem = viewFilter.SelectionItems.First(_ => _.IsTicked && _.Count != 0);
            viewFilter.SelectedIndex = viewFilter.SelectionItems.IndexOf(viewFilter.SelectedSelectionItem);
        }
        else
        {
            viewFilter.SelectedSelectionItem = viewFilter.SelectionItems[3];
            viewFilter.SelectionItems[0].IsEnabled = false;
            viewFilter.SelectedIndex = 0;
        }
    }
}
