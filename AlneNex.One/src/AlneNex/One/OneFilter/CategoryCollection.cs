/*
 * Describes one model category as the filter sees it: its id, name, type tags, flags, the filter
 * applied to it and the elements gathered for it. It also has a copy constructor and a list-copy
 * helper built on that constructor.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Models;
using System.Collections.Generic;

namespace AlneNex.One.OneFilter;

/// <summary>
/// Only IsSelected raises a change notice through ModelBase, so bound views will not see changes to
/// the other properties until they read them again.
/// </summary>
public class CategoryCollection : ModelBase
{
    private long id;
    private string name;
    private List<string> catType;
    private bool isSchedule;
    private string catNameType;
    private bool isSystemFamily;
    private bool isSelected;
    private Filter currentFilter = new Filter();
    private List<Element> listOfElements = new();
    private Dictionary<long, List<Element>> addedAnnotation;
    private CustomItem customItem;
    private bool isProcessed;

    public CategoryCollection()
    {
    }

    /// <summary>
    /// This is a shallow copy: the CatType and ListOfElements lists are shared with the source, so
    /// adding an element to the copy's list also adds it to the source's. AddedAnnotation is not
    /// carried over and stays null. A null argument throws NullReferenceException.
    /// </summary>
    public CategoryCollection(CategoryCollection category)
    {
        Id = category.Id;
        Name = category.Name;
        CatType = category.CatType;
        IsSchedule = category.IsSchedule;
        CatNameType = category.CatNameType;
        IsSystemFamily = category.IsSystemFamily;
        IsSelected = category.IsSelected;
        CurrentFilter = category.CurrentFilter;
        ListOfElements = category.ListOfElements;
        CateAsCustomItem = category.CateAsCustomItem;
        IsProcessed = category.IsProcessed;
    }

    public long Id
    {
        get => id;
        set => id = value;
    }

    public string Name
    {
        get => name;
        set => name = value;
    }

    public List<string> CatType
    {
        get => catType;
        set => catType = value;
    }

    public bool IsSchedule
    {
        get => isSchedule;
        set => isSchedule = value;
    }

    public string CatNameType
    {
        get => catNameType;
        set => catNameType = value;
    }

    public bool IsSystemFamily
    {
        get => isSystemFamily;
        set => isSystemFamily = value;
    }

    public Dictionary<long, List<Element>> AddedAnnotation
    {
        get => addedAnnotation;
        set => addedAnnotation = value;
    }

    public bool IsSelected
    {
        get => isSelected;
        set
        {
            isSelected = value;
            OnPropertyChanged(nameof(IsSelected));
        }
    }

    public Filter CurrentFilter { get => currentFilter; set => currentFilter = value; }

    public List<Element> ListOfElements
    {
        get => listOfElements;
        set => listOfElements = value;
    }

    public CustomItem CateAsCustomItem
    {
        get => customItem;
        set => customItem = value;
    }

    public bool IsProcessed
    {
        get => isProcessed;
        set => isProcessed = value;
    }

    #region Names the tabs call (written from their callers)

    /// <summary>The row's tick as the Filter tab and the profiles name it; raised under both names.</summary>
    public bool IsChecked
    {
        get => IsSelected;
        set
        {
            IsSelected = value;
            OnPropertyChanged(nameof(IsChecked));
        }
    }

    public bool enableDisable => IsSelected;

    public string CategoryName => Name;

    public string ColCategoryName => Name;

    public long CategoryId => Id;

    public long CateGorieId => Id;

    public ElementId CategoryID => new(Id);

    /// <summary>The category's type tags the category-type box filters on.</summary>
    public List<string> Tags => CatType ?? new List<string>();

    public List<string> FilterKeys => Tags;

    public bool IsInActiveView => CurrentFilter.IsInActiveView;

    public CustomItem CustomItem
    {
        get => CateAsCustomItem;
        set => CateAsCustomItem = value;
    }

    #endregion

    /// <summary>
    /// Returns a new list in the same order with one copy per entry, each made by the copy
    /// constructor, so the inner lists stay shared. An empty input gives an empty list, while a
    /// null input or a null entry throws.
    /// </summary>
    internal static List<CategoryCollection> CloneCategories(
        List<CategoryCollection> subTree)
    {
        var subNode = new List<CategoryCollection>();

        foreach (var subChild in subTree)
        {
            var newSubItem = new CategoryCollection(subChild);

            subNode.Add(newSubItem);
        }

        return subNode;
    }
}
