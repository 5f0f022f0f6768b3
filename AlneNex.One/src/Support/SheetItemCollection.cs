/*
 * Copies a sequence of sheet items into a new list once, so the list is separate from the source
 * sequence while the items are shared.
 */
using System.Collections.Generic;
using AlneNex.One.SheetGen;

namespace Support;
internal class SheetItemCollection<TItem> where TItem : SheetModelBase
{
    public SheetItemCollection(IEnumerable<TItem> items)
    {
        var allItems = new List<TItem>();
        allItems.AddRange(items);
        AllItems = allItems;
    }

    public IList<TItem> AllItems { get; set; }
}
