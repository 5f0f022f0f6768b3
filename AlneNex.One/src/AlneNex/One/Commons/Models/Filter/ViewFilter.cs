/*
 * Holds a list of tickable items, the subset that is shown and the current selection, and raises
 * change notifications only for SelectedItem and SelectedIndex. FilterViews runs when a check box
 * changes and sets which items may be ticked. ChangeViewFilter then builds the shown list and the
 * selection from the ticked items. Items of Type 100 and 101 get special handling.
 */
namespace AlneNex.One.Commons.Models.Filter;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using AlneNex.One.SheetGen.Models;

public class ViewFilter : ModelBase
{

    public ViewFilter ()
    {
    }

    private string iconText;
    public string IconText
    {
        get { return iconText; }
        set { iconText = value; }
    }

    private List<SelectionNamedItem> items = [];
    public List<SelectionNamedItem> Items
    {
        get { return items; }
        set { items = value; }
    }

    private List<SelectionNamedItem> displayItems = [];
    public List<SelectionNamedItem> DisplayItems
    {
        get { return displayItems; }
        set { displayItems = value; }
    }

    private SelectionNamedItem selectedItem;

    public SelectionNamedItem SelectedItem
    {
        get { return selectedItem; }
        set
        {
            selectedItem = value;
            OnPropertyChanged (nameof (SelectedItem));
        }
    }

    private int selectedIndex;

    public int SelectedIndex
    {
        get { return selectedIndex; }
        set
        {
            selectedIndex = value;
            OnPropertyChanged (nameof (SelectedIndex));
        }
    }

    /// <summary>
    /// Items[1] must exist and an item of Type 101 must exist, because Find is dereferenced. When
    /// the box content matches, every item's enabled state follows whether the Type 101 item is
    /// ticked. Otherwise item 0 is disabled, and all items are re-enabled once all but one are
    /// ticked, for example 3 ticked out of 4. Both methods act on the viewFilter argument, not on
    /// this instance.
    /// </summary>
    public void FilterViews(CheckBox checkBox, ViewFilter viewFilter, string content)
    {
        viewFilter.Items[1].IsEnabled = true;
        if(object.Equals(checkBox.Content, content))
        {
            if (viewFilter.Items.Find(i => i.Type == 101).IsChecked)
            {
                viewFilter.Items.ForEach(i => i.IsEnabled = true);
            }
            else
            {
                viewFilter.Items.ForEach(i => i.IsEnabled = false);
            }
        }
        else
        {
            viewFilter.Items[0].IsEnabled = false;
            if (viewFilter.Items.Count(i => i.IsChecked) == viewFilter.Items.Count - 1)
            {
                viewFilter.Items.ForEach(i => i.IsEnabled = true);
            }
        }
    }

    /// <summary>
    /// Ticked items of Type 100 are left out. With two or more ticked items, the index becomes 0 if
    /// one of them is Type 101 and 1 otherwise. With exactly one, that item is selected. With none,
    /// the selection is left unchanged.
    /// </summary>
    public void ChangeViewFilter(ViewFilter viewFilter)
    {
        List<SelectionNamedItem> checkedItems = viewFilter.Items.Where(i => i.IsChecked && i.Type != 100).ToList();
        if (checkedItems.Count > 1)
        {
            if (checkedItems.Any(i => i.Type == 101))
            {
                viewFilter.SelectedIndex = 0;
            }
            else
            {
                viewFilter.SelectedIndex = 1;
            }
        }
        if(checkedItems.Count == 1)
        {
            viewFilter.SelectedItem = checkedItems[0];
        }
        // DisplayItems has no change notification, so a bound view only sees the new list when it
        // is re-read.
        viewFilter.DisplayItems = checkedItems.ToList();
    }
}
