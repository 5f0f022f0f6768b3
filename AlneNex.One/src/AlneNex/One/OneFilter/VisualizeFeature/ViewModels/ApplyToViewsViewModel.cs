/*
 * Backs a view-picker window. It loads every view of the document into checkable rows, filters
 * them by view type, name text and a hide-unchecked switch, and hands the checked rows plus the
 * element collections to a progress window. Load builds the rows, the type list and a sorted,
 * filtered collection view. UI handlers change the search text or check state, then call
 * RefreshViews to rerun SearchTextFilter and UpdateStatus to recount. The reset flag given at
 * construction goes unchanged to the progress window and also picks the warning text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.Revit;
using AlneNex.One.Commons.Enums;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.LanDict;
using Support;
using View = Autodesk.Revit.DB.View;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class ApplyToViewsViewModel : ViewModelBase
    {
        #region Fields

        private readonly Document _doc;

        private readonly UIDocument _uiDocument;

        private readonly IEnumerable<ElementsCollection> _collections;

        private ICollectionView _viewsView;

        private ObservableCollection<ViewElement> _views;

        private ObservableCollection<SelectionNamedItem> _viewTypes;

        private string _searchText;

        private SelectionNamedItem _selectedViewType;

        private string _statusText;

        private IList<ViewElement> _selectedViews;

        private bool _hideUnselectedViews;

        /// <summary>
        /// Passed to ApplyingColorProgressWindow and used to choose between the reset and apply
        /// messages.
        /// </summary>
        protected readonly bool _resetColor;

        #endregion

        #region Constructor

        public ApplyToViewsViewModel(UIDocument uiDoc, IEnumerable<ElementsCollection> collections, Window window,bool reset)
        {
            SetWindow(window);

            // The document is stored before Load runs because Load reads its views.
            _doc = uiDoc.Document;

            _uiDocument = uiDoc;

            _collections = collections;

            _resetColor = reset;

            Load();

        }

        #endregion

        #region Properties

        public CommandBase ApplyCommand => CreateCommand(ApplyingColorCommand);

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
                OnPropertyChanged(()=>Views);
            }
        }

        public IList<ViewElement> SelectedViews
        {
            get => _selectedViews;
            set
            {
                _selectedViews = value;
                OnPropertyChanged(()=>SelectedViews);
            }
        }

        public ObservableCollection<SelectionNamedItem> ViewTypes
        {
            get => _viewTypes;
            set
            {
                _viewTypes = value;
                OnPropertyChanged(()=>ViewTypes);
            }

        }

        public SelectionNamedItem SelectedViewType
        {
            get => _selectedViewType;
            set
            {
                _selectedViewType = value;
                OnPropertyChanged(()=>SelectedViewType);
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged(()=>SearchText);
            }
        }

        public string StatusText
        {
            get => _statusText;
            set
            {
                _statusText = value;
                OnPropertyChanged(()=>StatusText);
            }
        }

        public bool HideUnselectedViews
        {
            get => _hideUnselectedViews;
            set
            {
                _hideUnselectedViews = value;
                OnPropertyChanged(()=>HideUnselectedViews);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The picker window; dialogs and the progress window are placed against it.
        /// </summary>
        private Window Window { get; set; }

        private void SetWindow(Window window) => Window = window;

        private static CommandBase CreateCommand(Action execute) => new CommandBase(execute);


        private void Load()
        {
            var views = ViewCacheFilters.GetViews(_doc).Select(v=>new ViewElement(v)).ToList();

            // Name order is set here and again through the SortDescription on the collection view,
            // so rows keep Name order after every refresh.
            views.Sort((a, b) => string.Compare(a.Name, b.Name));

            // Builds one entry per distinct view type as judged by SelectionNamedItemComparer.
            // Each entry's index is the view type cast to int, and SearchTextFilter compares
            // against that index.
            var viewTypes = views.Select(v => new SelectionNamedItem((int)v.Type, v.ViewTypeString)).Distinct(new SelectionNamedItemComparer())
                .ToList();

            viewTypes.Sort((a,b)=>string.Compare(a.Name,b.Name));

            // Index 0 is the "all types" entry. SearchTextFilter skips the type test when the
            // selected index is 0.
            viewTypes.Insert(0,new SelectionNamedItem(0,L.LS("AllViewTypes")));

            Views = new ObservableCollection<ViewElement>(views);

            ViewsView = CollectionViewSource.GetDefaultView(Views);

            ViewsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // SearchTextFilter handles a null SelectedViewType: null?.EnumValue != 0 is true, and the
            // type comparison with null is false, so every row would be hidden. Setting
            // SelectedViewType to the first entry before RefreshViews avoids this.
            ViewsView.Filter = SearchTextFilter;

            ViewTypes = new ObservableCollection<SelectionNamedItem>(viewTypes);

            SelectedViewType = ViewTypes.First();

            RefreshViews();

            UpdateStatus();


        }

        /// <summary>
        /// Only checked rows reach the progress window, copied into a list when the command runs.
        /// The progress window is shown modeless, owned by the tool's window that owns this picker,
        /// and the picker closes.
        /// </summary>
        private void ApplyingColorCommand()
        {
            if (Views.Any(x => x.IsSelected))
            {
                var prog = new ApplyingColorProgressWindow(_uiDocument,_resetColor);

                prog.Collections = _collections;

                prog.Views = Views.Where(x=>x.IsSelected).ToList();

                prog.Owner = CommonUtils.GetMainWindow(Window);

                prog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                prog.Title = OneFilter.Core.Config.Application.Name;

                prog.Icon = Window.Icon;

                Window.Close();

                prog.Show();
            }
            else
            {
                    ShowMessage.Show(_resetColor ? L.LS("SelectAtLeastOneViewResetColors") : L.LS("ApplyAtLeastOneView"),Window,250);
            }

        }


        [BindableMethod("RefreshViews")]
        public void RefreshViews()
        {
            ViewsView.Refresh();
        }

       /// <summary>
       /// Walks all of Views, not just the filtered ones, so rows hidden by search or type are
       /// checked or unchecked too. Null rows and rows whose CanCreateRecord is false are left
       /// unchanged.
       /// </summary>
       public void SelectAllViews(bool ischecked)
        {
            foreach (var each in Views.Where(x=>x != null && x.CanCreateRecord))
            {
               each.IsSelected = ischecked;
            }

            UpdateStatus();
        }

       [BindableMethod("SearchTextChanged")]
       public void SearchTextChanged(WatermarkTextBox searchBox,DataGrid dg)
       {

           // The search text is copied and the rows refiltered whenever the search box is present.
           if (searchBox is not null)
           {
               SearchText=searchBox.Text;
               RefreshViews();
           }

        }

        /// <summary>
        /// Copies the clicked check box's state to every selected row, so one click checks or
        /// unchecks a whole multi-selection. An indeterminate (null) state counts as unchecked.
        /// </summary>
        [BindableMethod("ViewChecked")]
        public void ViewChecked(object sender)
        {
            var senderCheckBox = (CheckBox)sender;

            foreach (var each in SelectedViews)
            {
                if (each != null) each.IsSelected = senderCheckBox.IsChecked.GetValueOrDefault();
            }

            UpdateStatus();
        }




        /// <summary>
        /// Counts over SourceCollection, so filtered-out rows are included. With 40 views and 3
        /// checked, the format string gets 40 then 3.
        /// </summary>
        private void UpdateStatus()
        {
            if (ViewsView is not null)
            {
                var views = ViewsView.SourceCollection.Cast<ViewElement>();

                var checkedCount = views.Count(x => x.IsSelected);

                StatusText = string.Format(L.LS("CheckedViewCountFromTotalViews"),views.Count(),checkedCount);
            }
        }

        /// <summary>
        /// The tests run in order: view type, then name (contained, whatever the case),
        /// then the hide-unchecked switch. Any failure leaves canView false. Each call also writes
        /// the result to the row's PassedFilter property. Any object that is not a ViewElement is always
        /// rejected.
        /// </summary>
        public bool SearchTextFilter(object o)
        {
            if (o is ViewElement viewElement)
            {
                var canView = true;

                var searchText = SearchText;

                if (SelectedViewType?.EnumValue != 0)
                {
                    canView= (int)viewElement.Type == SelectedViewType?.EnumValue ;
                }

                if (canView)
                {
                    // A null or empty search text skips the name test.
                    if (!string.IsNullOrEmpty(searchText))
                    {
                        canView = viewElement.Name != null && viewElement.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                }

                if (canView)
                {
                    // The HideUnselectedViews setter does not refresh, so toggling it takes effect
                    // only on the next RefreshViews.
                    if (HideUnselectedViews)
                    {
                        if (viewElement.IsSelected==false)
                        {
                            canView = false;
                        }
                    }
                }


                viewElement.PassedFilter = canView;
                return canView;
            }

            return false;
        }

        [BindableMethod("ContextMenuOpening")]
        public void ContextMenuOpening(ContextMenuEventArgs e)
        {
            // The first menu item's text reads in the plural when more than one row is selected.
            ((MenuItem)((FrameworkElement)e.Source).ContextMenu.Items[0]).Header = SelectedViews.Count > 1 ? L.LS("CheckSelectedViews"): L.LS("CheckView");

            // The menu is suppressed by marking the event handled whenever
            // Window.HasMouseClicked() returns true.
            if (Window.HasMouseClicked())
            {
                e.Handled = true;
            }
        }

        [BindableMethod("OpenView")]
        public void OpenView()
        {

            if (SelectedViews is not null)
            {
                // Asks for confirmation above ten views: eleven selected prompts, ten opens
                // straight away. Choosing Cancel opens nothing.
                if (SelectedViews.Count > 10)
                {
                    if (ShowMessage.Show($"{L.LS("AreYouSureToOpen")} {SelectedViews.Count} {L.LS("Views")}?",
                            Window, 260,
                            MessageBoxButtons.OKCancel) == false)
                    {
                        return;
                    }
                }

                foreach (var each in SelectedViews)
                {
                    // Rows without a view are skipped. Each remaining view is opened and
                    // activated in turn, so the last one in the selection ends up active.
                    if (each.Element is not null)
                    {
                        _uiDocument.ActiveView = each.Element;
                    }

                }
            }
        }
        #endregion

    }
}
