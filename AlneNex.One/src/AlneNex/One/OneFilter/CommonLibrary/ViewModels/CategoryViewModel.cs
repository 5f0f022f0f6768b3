/*
 * Wraps one Revit category for list binding: an id, a display name, a list of type labels and the
 * elements found in it. Selection changes are broadcast through the shared event aggregator, so
 * other view models can react to a checked category without holding a reference to it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.OneFilter.CommonLibrary.ViewModels;

/// <summary>
///     Represents Revit category with its type.
/// </summary>
public class CategoryViewModel : ViewModelBase, ICategoryViewModel
{
    /// <summary>
    /// Starts as an empty list, unlike the element collection, which stays null until a constructor
    /// or the setter fills it.
    /// </summary>
    private List<Element> _containElement = new();
    private ObservableCollection<Element> _elements;

    private bool _filterPassed;

    private bool _isSelected;
    private List<string> _name;

    /// <summary>
    ///     Creates an instance of type CategoryViewModel.
    /// </summary>
    /// <param name="cat">
    ///     Category enum member representing built-in category.
    /// </param>
    /// <param name="type">
    ///     Element name to be shown in UI.
    /// </param>
    public CategoryViewModel(BuiltInCategory cat, List<string> type)
    {
        // The enum value doubles as the category id; Name and Elements are left unset by this
        // constructor.
        CategoryId = (int)cat;
        CategoryType = type;
    }

    public CategoryViewModel(Category cat, List<string> type, IList<Element> elements)
    {
        Name = cat.Name;
        CategoryId = cat.Id.Value;
        CategoryType = type;
        Elements = new ObservableCollection<Element>(elements);
    }

    /// <summary>
    /// Copies identity from another view model but takes a new element set, so one category can be
    /// shown with a subset of its elements. The type list reference is shared with the source, not
    /// copied.
    /// </summary>
    public CategoryViewModel(CategoryViewModel vm, IList<Element> elements)
    {
        Name = vm.Name;
        CategoryId = vm.CategoryId;
        CategoryType = vm.CategoryType;
        Elements = new ObservableCollection<Element>(elements);
    }

    /// <summary>
    ///     Creates an instance of type CategoryViewModel.
    /// </summary>
    /// <param name="catId">
    ///     Id of the category.
    /// </param>
    /// <param name="type">
    ///     Element name to be shown in UI.
    /// </param>
    public CategoryViewModel(long catId, List<string> type)
    {
        CategoryId = catId;
        CategoryType = type;
    }

    public CategoryViewModel()
    {
    }

    /// <summary>
    ///     Returns category type description.
    /// </summary>
    public List<string> CategoryType
    {
        get => _name;
        set => _name = value;
    }

    public string Name { get; set; }

    public long CategoryId { get; set; }

    public bool IsVisible { get; set; } = true;

    public bool IsExisted { get; set; }

    public List<ICategoryViewModel> SubCategories { get; set; }

    public bool IsCustomCategory { get; set; }

    /// <summary>
    ///     Gets or sets flag representing category selection.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            OnPropertyChanged(() => IsSelected);
        }
    }

    /// <summary>
    /// Neither this flag nor ContainElement raises change notification, so bindings to them do not
    /// refresh when they are set.
    /// </summary>
    public bool FilterPassed
    {
        get => _filterPassed;
        set => _filterPassed = value;
    }

    /// <summary>
    ///     Gets or sets <see cref="ObservableCollection" /> of Elements in category.
    /// </summary>
    public ObservableCollection<Element> Elements
    {
        get => _elements;
        set
        {
            _elements = value;
            OnPropertyChanged(() => Elements);
        }
    }

    public List<Element> ContainElement
    {
        get => _containElement;
        set => _containElement = value;
    }

    /// <summary>
    /// Meant to run after IsSelected has changed: it reads the new value and publishes this view
    /// model under the checked or unchecked context.
    /// </summary>
    [BindableMethod("CategorySelected")]
    public void CategorySelected()
    {
        if (IsSelected) EventAggregator.Instance.Publish(this, Context.VisualizeCategoryChecked);

        else EventAggregator.Instance.Publish(this, Context.VisualizeCategoryUnhecked);
    }

    /// <summary>
    /// Same as CategorySelected but on the level contexts, so level lists and category lists reach
    /// separate subscribers.
    /// </summary>
    [BindableMethod("LevelsCategorySelected")]
    public void LevelsCategorySelected()
    {
        if (IsSelected) EventAggregator.Instance.Publish(this, Context.LevelsCategoryChecked);
        else EventAggregator.Instance.Publish(this, Context.LevelsCategoryUnhecked);
    }
}
