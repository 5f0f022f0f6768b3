/*
 * Observable model holding a mixed list of view entries and a view count, with helpers that insert
 * marker items.
 */
using AlneNex.One.Commons.Models;

using System.Collections.Generic;

namespace AlneNex.One.QuickViews.Models;

public class SubItems : ModelBase
{
    private int viewCount;
    private List<object> viewNames;
    public SubItems()
    {
        ViewNames = [];
        ViewCount = 0;
    }
    public List<object> ViewNames
    {
        get => viewNames;
        set
        {
            viewNames = value;
            OnPropertyChanged(nameof(ViewNames));
        }
    }
    public int ViewCount
    {
        get => viewCount;
        set
        {
            viewCount = value;
            OnPropertyChanged(nameof(ViewCount));
        }
    }
    public void AddSelectAll()
    {
        var selectAll = new SelectAll();
        // Adds to the current list in place, so no change notification fires for it.
        ViewNames.Add(selectAll);
        ViewNames.Add(new Graphic());
    }
    public void AddDeleteAll()
    {
        // Assigning a new list first raises the notification and discards prior entries.
        ViewNames = [];
        ViewNames.Add(new DeleteAll());
        ViewNames.Add(new Graphic());
    }
}
