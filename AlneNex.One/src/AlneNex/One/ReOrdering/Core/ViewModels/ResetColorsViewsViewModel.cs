/*
 * Lists the active document's views so the user can check them, with one filter that combines view
 * type, a name search and a checked-only toggle. The filter also writes each view's IsVisible, and
 * select-all relies on that flag, so it changes only the rows the grid currently shows. LoadData
 * builds the view list, the type choices and the collection view once, from the constructor. The
 * status text counts all views and the checked ones, and is recomputed after check changes. Apply
 * passes the checked views to a progress window, closes this window, then starts the run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.DI;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using MenuItem = System.Windows.Controls.MenuItem;
namespace AlneNex.One.ReOrdering.Core.ViewModels;
public class ResetColorsViewsViewModel : ViewModelBase
{
    private readonly Document _Document;
    private readonly UIDocument _UIDocument;
    private ICollectionView _viewsView;
    private ObservableCollection<ViewElement> _views;
    private ObservableCollection<SelectionNamedItem> _viewTypes;
    private string _searchText;
    private SelectionNamedItem _selectedViewType;
    private string _statusText;
    private IList<ViewElement> _selectedViews;
    private bool _hideUnselectedViews;
    /// <summary>
    /// The document has to be fetched before LoadData, because LoadData reads the views from it.
    /// </summary>
    public ResetColorsViewsViewModel(Window window)
    {
        Window = window;
        _UIDocument = AppState.ActiveUIDocument;
        _Document = _UIDocument.Document;
        LoadData();
    }
    /// <summary>
    /// The dialog this view model closes.
    /// </summary>
    public Window Window { get; }

    public CommandBase ApplyCommand => new CommandBase(Apply, _ => true);
    public ICollectionView ViewsView
    {
        get => _viewsView;
        set
        {
            _viewsView = value;
            OnPropertyChanged(() => ViewsView);
        }
    }
    public ObservableCollection<ViewElement> Views
    {
        get => _views;
        set
        {
            _views = value;
            OnPropertyChanged(() => Views);
        }
    }
    public IList<ViewElement> SelectedViews
    {
        get => _selectedViews;
        set
        {
            _selectedViews = value;
            OnPropertyChanged(() => SelectedViews);
        }
    }
    public ObservableCollection<SelectionNamedItem> ViewTypes
    {
        get => _viewTypes;
        set
        {
            _viewTypes = value;
            OnPropertyChanged(() => ViewTypes);
        }
    }
    public SelectionNamedItem SelectedViewType
    {
        get => _selectedViewType;
        set
        {
            _selectedViewType = value;
            OnPropertyChanged(() => SelectedViewType);
        }
    }
    public string SearchText
    {
        get => _searchText;
        set
        {
            _searchText = value;
            OnPropertyChanged(() => SearchText);
        }
    }
    public string StatusText
    {
        get => _statusText;
        set
        {
            _statusText = value;
            OnPropertyChanged(() => StatusText);
        }
    }
    public bool HideUnselectedViews
    {
        get => _hideUnselectedViews;
        set
        {
            _hideUnselectedViews = value;
            OnPropertyChanged(() => HideUnselectedViews);
        }
    }
    private void LoadData()
    {
        var viewList = CategorySorting.GetViews(_Document).Select(a => new ViewElement(a)).ToList();
        viewList.Sort((a, b) => string.Compare(a.Name, b.Name));
        // One entry per type name as judged by SelectionItemComparer2, so ten floor plans add a
        // single choice to the list.
        var viewTypes = viewList.Select(a => new SelectionNamedItem(a.ViewTypeString))
            .Distinct(new SelectionItemComparer2())
            .ToList();
        viewTypes.Sort((a, b) => string.Compare(a.Name, b.Name));
        viewTypes.Insert(0, new(LangDictRO.All));
        Views = new ObservableCollection<ViewElement>(viewList);
        ViewsView = CollectionViewSource.GetDefaultView(Views);
        ViewsView.SortDescriptions.Add(new("Name", ListSortDirection.Ascending));
        ViewsView.Filter = SearchTextFilter;
        ViewTypes = new ObservableCollection<SelectionNamedItem>(viewTypes);
        SelectedViewType = ViewTypes.First();
        // Re-runs the filter now that the type is chosen, so every view's IsVisible matches what
        // the grid shows.
        RefreshViews();
        SetStatusText();
    }
    private void Apply()
    {
        ReOrderingManager.Logger.Enter();
        // With nothing checked, only a message is shown and this window stays open.
        if (Views.Any(a => a.IsSelected))
        {
            var progress = ContainerHolder.Container.GetService<IApplyColorToViewsProgress>();
            progress.IsReset = true;
            progress.Views = Views.Where(a => a.IsSelected).ToList();
            // Owner is read from this window before it is closed on the next lines.
            progress.Owner = Window.Owner;
            progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Window.Close();
            progress.Apply();
        }
        else { ShowMessage.Show(LangDictRO.PleaseSelectAtLeastOneViewToReset, Window, 250); }
        ReOrderingManager.Logger.Exit();
    }
    [BindableMethod(nameof(RefreshViews))]
    public void RefreshViews() { ViewsView.Refresh(); }
    public void SelectAllViews(bool ischecked)
    {
        // Only views the filter left visible are changed; for example, with a search of "Level",
        // select-all checks only views whose names contain it, and hidden views keep their state.
        foreach (var item in Views.Where(a => a is not null && a.PassedFilter))
        {
            item.IsSelected = ischecked;
        }
        SetStatusText();
    }
    [BindableMethod(nameof(SearchTextChanged))]
    public void SearchTextChanged(WatermarkTextBox searchBox, DataGrid dg)
    {
        // The search takes effect only once the grid has an item source.
        if (dg.ItemsSource is not null)
        {
            SearchText = searchBox.Text;
            RefreshViews();
        }
    }
    [BindableMethod(nameof(ViewChecked))]
    public void ViewChecked(object sender)
    {
        var checkBox = sender as CheckBox;
        foreach (var item in SelectedViews)
        {
            if (item is not null)
                item.IsSelected = checkBox.IsChecked ?? false;
        }
        SetStatusText();
    }
    private void SetStatusText()
    {
        if (ViewsView is not null)
        {
            // SourceCollection ignores the filter, so with 40 views of which 5 are checked, the
            // text is formatted with 40 and 5 whatever the grid shows.
            var views = ViewsView.SourceCollection.Cast<ViewElement>();
            var coloredViews = views.Count(a => a.IsSelected);
            StatusText = string.Format(LangDictRO.TotalNumberViewsNSelected, views.Count(), coloredViews);
        }
    }
    public bool SearchTextFilter(object o)
    {
        var view = (ViewElement)o;
        var result = true;
        // With a specific type chosen, a view passes only when its type name matches that choice.
        if (SelectedViewType?.Name != LangDictRO.All)
        {
            result = false;
            if (view.ViewTypeString == (SelectedViewType is { } viewType ? viewType.Name : null))
                result = true;
        }
        // string.Contains is ordinal and case-sensitive, so a search of "level" does not match
        // "Level 1".
        if (result && !string.IsNullOrEmpty(SearchText)) result = view.Name.Contains(SearchText);
        // The filter runs only on refresh, so unchecking a view while this toggle is on does not
        // hide it until the next refresh.
        if (result && HideUnselectedViews) result = view.IsSelected;
        // Stored on the item so SelectAllViews can tell which rows are on screen.
        view.PassedFilter = result;
        return result;
    }
    [BindableMethod(nameof(ContextMenuOpening))]
    public void ContextMenuOpening(ContextMenuEventArgs e)
    {
        var menu = (MenuItem)((FrameworkElement)e.Source).ContextMenu.Items[0];
        // The first menu item's header follows how many rows are selected.
        if (SelectedViews.Count > 1)
            menu.Header = "Open Views";
        else
            menu.Header = "Open View";
        if (!AlneNex.Licensing.LicenseChecker.IsLicenseValid(Groups.GroupName))
        {
            // Marking the event handled stops the menu from opening while the feature is
            // restricted.
            e.Handled = true;
        }
    }
    [BindableMethod(nameof(OpenView))]
    public void OpenView()
    {
        if (SelectedViews is not null)
        {
            // More than ten views ask for confirmation first; answering no opens none of them.
            if (SelectedViews.Count > 10)
            {
                if (!ShowMessage.Show(LangDictRO.ConfirmTakeLongTime, Window, 260, MessageBoxButtons.YesNo))
                { return; }
            }
            foreach (var item in SelectedViews)
            {
                // Rows without a View are skipped, and each one that has a View is opened and
                // activated in turn.
                if (item.Element is not null) _UIDocument.RequestViewChange(item.Element);
            }
        }
    }
}
