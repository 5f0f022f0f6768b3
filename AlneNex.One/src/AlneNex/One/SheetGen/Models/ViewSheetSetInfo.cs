/*
 * Wraps a named view/sheet set for a bindable list: name, check and hidden flags raise change
 * notifications, while the set's views are copied into VSSetItem entries that classify each one as
 * a sheet or a view.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetGen.Models;

public class ViewSheetSetInfo : ModelBase
{
    public ViewSheetSetInfo(string name, IViewSheetSet vs)
    {
        Name = name;

        // A null set leaves ItemSet and Items null, so callers must handle a name-only entry.
        if (vs is not null)
        {
            ViewSheetSet = vs;
            ItemSet = vs.Views;
            Items = vs.Views.Cast<View>().Select(v => new VSSetItem(v)).ToList();
        }
    }

    /// <summary>
    /// Rebuilds Items from the given set but leaves ItemSet unchanged and raises no change
    /// notification, so bound lists do not see the new items automatically.
    /// </summary>
    public void UpdateItems(IViewSheetSet vsset)
    {
        Items = vsset.Views.Cast<View>().Select(v => new VSSetItem(v)).ToList();
    }

    private string _name;
    public string Name
    {
        get => _name;

        set
        {
            _name = value;
            OnPropertyChanged();
        }
    }

    private bool _isChecked;

    public bool IsChecked
    {
        get => _isChecked;

        set
        {
            _isChecked = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Shown in bold: the summary entry at the top of the sheet-set list.
    /// </summary>
    public bool IsBold { get; set; }

    private bool _isHidden;

    public bool IsHidden
    {
        get => _isHidden;

        set
        {
            _isHidden = value;
            OnPropertyChanged();
        }
    }

    public ViewSet ItemSet
    {
        get; set;
    }

    /// <summary>
    /// The document's set this entry stands for; null for the fixed entries of the filter.
    /// </summary>
    public IViewSheetSet ViewSheetSet
    {
        get; set;
    }
    public List<VSSetItem> Items
    {
        get; set;
    }
}

public class VSSetItem
{
    public VSSetItem(View v)
    {
        Item = v;

        // Any non-null sheet id classifies the view as a sheet item; otherwise it is a plain view.
        if (v.GetSheetId() is not null)
        {
            Type = ViewSheetSetItemType.Sheet;
        }
        else
        {
            Type = ViewSheetSetItemType.View;
        }
    }
    private ViewSheetSetItemType _type;
    public ViewSheetSetItemType Type
    {
        get => _type;
        set
        {
            _type = value;
        }
    }
    private View _item;

    public View Item
    {
        get => _item;
        set
        {
            _item = value;
        }
    }
}
