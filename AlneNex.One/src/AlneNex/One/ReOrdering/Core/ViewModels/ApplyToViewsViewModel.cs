/*
 * Backs the apply-to-views dialog. Init loads the document's views as ViewElement rows, builds a
 * view-type list headed by the all option, and wraps the rows in a filtered, sorted collection
 * view. SearchTextFilter decides which rows show from the chosen type, the search text and the
 * hide-unticked flag, and stores that result on each row; SelectAllViews and the status text rely
 * on it. Apply passes the instances and the ticked rows to a progress window, then closes this
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public class ApplyToViewsViewModel : ViewModelBase
{
    private readonly Autodesk.Revit.DB.Document _document;
    private readonly UIDocument _uiDocument;
    /// <summary>
    /// Instances given to the constructor, passed unchanged to the progress window in Apply.
    /// </summary>
    private readonly IEnumerable<Instance> _instances;
    private ICollectionView _viewsView;
    private ObservableCollection<ViewElement> _views;
    private ObservableCollection<SelectionNamedItem> _viewTypes;
    private string _searchText;
    private SelectionNamedItem _selectedViewType;
    private string _statusText;
    private IList<ViewElement> _selectedViews;
    private bool _hideUnselectedViews;

    /// <summary>
    /// _uiDocument and _document must be set before Init, which reads the views from _document.
    /// </summary>
    public ApplyToViewsViewModel(IEnumerable<Instance> instances, Window window)
    {
        Window = window;
        _uiDocument = AppState.ActiveUIDocument;
        _document = _uiDocument.Document;
        _instances = instances;
        Init();
    }

    /// <summary>
    /// A new ActionCommand is built on every read of this property.
    /// </summary>
    /// <summary>
    /// The dialog this view model closes.
    /// </summary>
    public Window Window { get; }

    public CommandBase ApplyCommand => new ActionCommand(Apply);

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

    /// <summary>
    /// Changing the type, the search text or the hide flag does not refresh the list by itself. The
    /// filter only runs again on RefreshViews.
    /// </summary>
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

    private void Init()
    {
        ReOrderingManager.Logger.Enter();
        var viewsFromDb = CategorySorting.GetViews(_document)
            .Select(view => new ViewElement(view))
            .ToList();

        // The ordinal sort fixes the order of the underlying list. The SortDescription added below
        // sorts the displayed rows by Name again.
        viewsFromDb.Sort((a, b) => String.CompareOrdinal(a.Name, b.Name));
        var viewTypes = viewsFromDb.Select(view => new SelectionNamedItem(view.ViewTypeString)).Distinct(new SelectionItemComparer2()).ToList();
        viewTypes.Sort((a, b) => String.CompareOrdinal(a.Name, b.Name));
        // The all option is inserted after sorting, so it always sits first and becomes the
        // initial selection.
        viewTypes.Insert(0, new SelectionNamedItem(LangDictRO.All));
        Views = new ObservableCollection<ViewElement>(viewsFromDb);
        ViewsView = CollectionViewSource.GetDefaultView(Views);
        ViewsView.SortDescriptions.Add(new SortDescription(nameof(ViewElement.Name), ListSortDirection.Ascending));
        // The filter is set while SelectedViewType is still null. The RefreshViews call below runs
        // it again once the all option is selected.
        ViewsView.Filter = SearchTextFilter;
        ViewTypes = new ObservableCollection<SelectionNamedItem>(viewTypes);
        SelectedViewType = ViewTypes.First();

        RefreshViews();
        SetStatusBarText();
        ReOrderingManager.Logger.Exit();
    }

    private void Apply()
    {
        ReOrderingManager.Logger.Enter();
        // When no row is ticked, the user only sees a message and nothing is sent.
        if (Views.Any(view => view.IsSelected))
        {

            var colorApplyProgress = ContainerHolder.Container.GetService<IApplyColorToViewsProgress>(false);
            colorApplyProgress.Instances = _instances;
            colorApplyProgress.Views = Views
                .Where(view => view.IsSelected)
                .ToList();
            // This dialog closes before the progress window shows, so the progress window takes
            // this dialog's owner and centres on it.
            colorApplyProgress.Owner = Window.Owner;
            colorApplyProgress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            colorApplyProgress.VisualizeEdges = PreferencesManager.Instance.VisualizeEdges;
            Window.Close();
            colorApplyProgress.Show();
            colorApplyProgress.Apply();
        }
        else
            ShowMessage.Show(LangDictRO.PleaseSelectAtLeastOneViewToApplyColors, Window, 250);

        ReOrderingManager.Logger.Exit();
    }

    [BindableMethod("RefreshViews")]
    public void RefreshViews() => ViewsView.Refresh();
    /// <summary>
    /// Only rows that the filter last marked visible change state, so hidden rows keep their ticks.
    /// For example, with 3 of 10 rows shown, select-all ticks just those 3.
    /// </summary>
    public void SelectAllViews(bool ischecked)
    {
        foreach (var item in Views.Where(view => view != null && view.PassedFilter))
        {
            item.IsSelected = ischecked;
        }

        SetStatusBarText();
    }

    [BindableMethod("SearchTextChanged")]
    public void SearchTextChanged(WatermarkTextBox searchBox, DataGrid dg)
    {
        if (dg != null)
        {
            SearchText = searchBox.Text;
            RefreshViews();
        }
    }

    [BindableMethod("ViewChecked")]
    public void ViewChecked(object sender)
    {
        // The sender must be a CheckBox. Its state is copied to every highlighted row, so ticking
        // one of several highlighted rows ticks them all; an indeterminate state counts as
        // unticked.
        var cb = (CheckBox)sender;
        foreach (var item in SelectedViews)
            if (item != null)
                item.IsSelected = cb.IsChecked.GetValueOrDefault();

        SetStatusBarText();
    }

    private void SetStatusBarText()
    {
        if (ViewsView != null)
        {
            // The view yields only rows that pass the filter, so both counts cover visible rows,
            // for example 12 shown with 4 ticked.
            var visible = ViewsView.Cast<ViewElement>();
            var selectedCount = visible.Count(view => view.IsSelected);
            StatusText = string.Format(LangDictRO.TotalNumberViewsNSelected, visible.Count(), selectedCount);
        }
    }

    public bool SearchTextFilter(object o)
    {
        var e = (ViewElement)o;
        var visiblestate = true;
        var search = SearchText;
        if (SelectedViewType?.Name != LangDictRO.All)
        {
            visiblestate = false;
            if (e.ViewTypeString == (SelectedViewType == null ? string.Empty : SelectedViewType.Name))
                visiblestate = true;
        }

        if (visiblestate)
        {
            // The name test is a case-sensitive ordinal substring match: "Level" matches "Level 1"
            // but not "level 1".
            if (!string.IsNullOrWhiteSpace(search))
                visiblestate = e.Name.Contains(search);
        }

        if (visiblestate)
        {
            if (HideUnselectedViews)
            {
                if (!e.IsSelected)
                    visiblestate = false;
            }
        }

        // Storing the result on the row lets SelectAllViews act only on the rows that are shown.
        e.PassedFilter = visiblestate;
        return visiblestate;
    }

    [BindableMethod("ContextMenuOpening")]
    public void ContextMenuOpening(ContextMenuEventArgs e)
    {
        // The source element must have a context menu whose first item is a MenuItem. Its header
        // switches between singular and plural wording by the selection count.
        var menu = (MenuItem)((FrameworkElement)e.Source).ContextMenu.Items[0];
        if (SelectedViews.Count > 1)
            menu.Header = LangDictRO.OpenViews;
        else
            menu.Header = LangDictRO.OpenViewSingle;

        // Marking the event handled stops the menu from opening while the window reports busy.
        if (!Window.IsEnabled)
            e.Handled = true;
    }

    [BindableMethod("OpenView")]
    public void OpenView()
    {
        if (SelectedViews != null)
        {
            // Opening more than 10 views needs a yes first; 10 or fewer open without asking.
            if (SelectedViews.Count > 10)
                if (!ShowMessage.Show(LangDictRO.ConfirmTakeLongTime, Window, 260, MessageBoxButtons.YesNo))
                    return;

            foreach (var item in SelectedViews)
            {
                // Rows without a View are skipped. Each remaining row gets its own view-change
                // request on _uiDocument.
                if (item.Element != null)
                    _uiDocument.RequestViewChange(item.Element);
            }
        }
    }
}
