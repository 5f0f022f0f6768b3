/*
 * Recomputes which selection item a filter shows as selected after its ticks change; it acts on
 * the filter passed in, not on this instance.
 */
using AlneNex.One.Commons.Models.Filter;
using AlneNex.One.SheetGen.Models;

using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.QuickViews.Models;
public class ViewFilters : ViewFilter
{
    public ViewFilters()
    {
    }

    /// <summary>
    /// Fills the filter with the entry for all items (Id 0, Type 101) before the given items, all
    /// of them ticked, so the filter starts letting every item through.
    /// </summary>
    public void OnBeginLoad(ViewFilters viewFilter, List<SelectionNamedItem> items, string allText)
    {
        var all = new SelectionNamedItem(0, allText) { Type = 101 };
        viewFilter.Items = new List<SelectionNamedItem> { all };
        viewFilter.Items.AddRange(items);
        viewFilter.Items.ForEach(i => i.IsChecked = true);
        viewFilter.DisplayItems = viewFilter.Items.ToList();
        viewFilter.SelectedItem = all;
        viewFilter.SelectedIndex = 0;
    }
    public void ChangeInFilter(ViewFilters viewFilter)
    {
        // Nothing ticked leaves all states unchanged; indices 0 and 3 require at least four items.
        if (!viewFilter.Items.Any(a => a.IsChecked)) return;
        viewFilter.Items[0].IsEnabled = true;
        viewFilter.Items[3].IsEnabled = false;
        // Exactly three ticked picks item 0; otherwise the first ticked item with a nonzero Count
        // is picked; otherwise item 3 is picked and item 0 is disabled.
        if (viewFilter.Items.Count(a => a.IsChecked) == 3)
        {
            viewFilter.SelectedItem = viewFilter.Items[0];
            viewFilter.Items[0].IsEnabled = true;
            viewFilter.SelectedIndex = 0;
        }
        else if (viewFilter.Items.Any(_ => _.IsChecked && _.Count != 0))
        {
            viewFilter.SelectedItem = viewFilter.Items.First(_ => _.IsChecked && _.Count != 0);
            viewFilter.SelectedIndex = viewFilter.Items.IndexOf(viewFilter.SelectedItem);
        }
        else
        {
            viewFilter.SelectedItem = viewFilter.Items[3];
            viewFilter.Items[0].IsEnabled = false;
            viewFilter.SelectedIndex = 3;
        }
    }
}
