/*
 * Drives a category-and-parameter filter panel over a Revit document. Checked categories are
 * scoped to the whole model, the active view or the current selection, loaded into per-category
 * trees of CustomItem nodes, and shown as leaf rows in a filtered grid. A parameter type, a
 * parameter name and a value condition then mark each node as matched or not. Checked or
 * highlighted rows turn into element ids for selecting, zooming, isolating, saving as a selection
 * set or opening a section box. Changes to the model go through a shared external event whose
 * completion callbacks call RefreshSelection again. Filter settings live in a static template
 * object that is shared by every instance.
 */
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.OneFilter.Models.Enums;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.OneFilter.UI.Windows;
using AlneNex.One.OneFilter.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using AlneNex.One.SectionBox.Models.Enums;
using Support;
using AlneNex.One.Commons.Core;
using AlneNex.One.SheetGen;

namespace AlneNex.One.OneFilter.UI.Controls
{
	public partial class FilterControl : BaseUserControl
	{
		/// <summary>
		/// Passed to every Logger call as the source identifier, so each start and end entry can be
		/// traced to this class.
		/// </summary>
		private const string LogSourcePath = @"Y:\AlneNex.Deploy\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\src\AlneNex.One\OneFilter\OneFilter\UI\Controls\FilterControl.xaml.cs";

		private readonly Document doc;

		private readonly UIDocument uidoc;

		private int selectedElementsCount;

		/// <summary>
		/// Owning window; it supplies the validated and checked element lists and the sibling rules
		/// tab that is kept in step on refresh.
		/// </summary>
		private readonly UI_MainWindow mainWindow;

		/// <summary>
		/// Set only when a right-click lands on a grid row; the context menu opens only if this is
		/// set, and it is cleared each time the menu tries to open.
		/// </summary>
		private bool isMouseRightClick;

		/// <summary>
		/// Remembers whether temporary hide/isolate was active on the last refresh, so a toggle of
		/// isolation in the same view still counts as a view change.
		/// </summary>
		private bool isIsloationEnabled;

		private bool isActiveView;

		private bool isForSelection;

		/// <summary>
		/// True means the grid context menu's isolate item will isolate the highlighted rows next;
		/// false means it will turn isolation off. HideCatTaskFinished flips it after each command.
		/// </summary>
		private bool showFamilies = true;

		/// <summary>
		/// Id value of the view seen on the last active-view refresh. It starts at -1, which no
		/// real view id equals, so the first refresh in active-view scope always counts as a view
		/// change.
		/// </summary>
		internal long lastViewId = -1L;

		private List<ElementId> newListOfSelectedElements = [];

		private List<ElementId> currentListOfSelectedElements = [];

		/// <summary>
		/// Static, so the parameter type, parameter, value condition and value it holds are shared
		/// by every FilterControl and survive when the control is rebuilt; ResetAll replaces it.
		/// </summary>
		internal static TemPlateInfo CurrentTemPlateInfo { get => SelectionProfile.Current; set => SelectionProfile.Current = value; }

		public bool IsIsloationEnabled
		{
			get => isIsloationEnabled;
			set => isIsloationEnabled = value;
		}

		public bool IsActiveView
		{
			get => isActiveView;
			set => isActiveView = value;
		}

		public bool IsForSelection
		{
			get => isForSelection;
			set => isForSelection = value;
		}

		public List<ElementId> NewListOfSelectedElements
		{
			get => newListOfSelectedElements;
			set => newListOfSelectedElements = value;
		}

		public List<ElementId> CurrentListOfSelectedElements
		{
			get => currentListOfSelectedElements;
			set => currentListOfSelectedElements = value;
		}

		/// <summary>
		/// Shows the license column in the element grid only when the license is valid.
		/// </summary>
		protected override void ApplyLicense(bool isLicenseValid) => LicenseColumn.Visibility = isLicenseValid ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

		/// <summary>
		/// Order matters: element state is refreshed for the incoming selection before the view
		/// model exists, and DataContext is set before InitializeComponent so bindings resolve as
		/// the controls are built. BindInitialState must come last because it uses named controls
		/// that only exist after InitializeComponent.
		/// </summary>
		public FilterControl(UIDocument uidoc, List<ElementId> elements, UI_MainWindow wnd)
		{
			Logger.LogStart(Log.Instance, LogSourcePath, ".ctor");
			mainWindow = wnd;
			this.uidoc = uidoc;
			doc = uidoc.Document;
			CurrentListOfSelectedElements = elements;
			if (CurrentListOfSelectedElements.Count > 0)
			{
				// Scope flags are only recomputed here when something is selected, so the
				// current-selection radio button can be enabled from them in BindInitialState.
				CategoryFilters.RefreshElementState(this.uidoc, Categories.GetCategoryCollections(), CurrentListOfSelectedElements, false, true);
			}
			FilterControlViewModel value = new(this.uidoc, wnd);
			value.ModelControl = this;
			DataContext = value;
			InitializeComponent();
			BindInitialState(elements);
			Logger.LogEnd(Log.Instance, LogSourcePath, ".ctor");
		}

		/// <summary>
		/// Sets up the category filter types, picks the starting scope, and records the current and
		/// stored selections before binding the category tree. The elements argument is not read;
		/// the scope choice uses CurrentListOfSelectedElements.
		/// </summary>
		public void BindInitialState(List<ElementId> elements)
		{
			Logger.LogStart(Log.Instance, LogSourcePath, nameof(BindInitialState));
			if (CurrentTemPlateInfo == null)
			{
				CurrentTemPlateInfo = new TemPlateInfo();
			}
			FilterCollectionCache.InitFilterTypes(CategoryFilterCombo);
			// Current-selection scope starts checked only if something is selected and at least
			// one category has elements in that selection; otherwise the panel opens on the whole
			// model.
			if (CurrentListOfSelectedElements.Count > 0 && Categories.GetCategoryCollections().Any((CategoryCollection c) => c.CurrentFilter.IsSelectedInView))
			{
				CurrentSelectionRadio.IsEnabled = true;
				CurrentSelectionRadio.IsChecked = true;
			}
			else
			{
				WholeModelRadio.IsChecked = true;
			}
			SelectionInfo.SaveCurrentSelection();
			// Appends every selection stored in the document to the shared SavedSelections list.
			foreach (SelectionInfo selection in SelectionLabels.GetLinkedSelections(doc))
			{
				SelectionInfo.SavedSelections.Add(selection);
			}
			BindCategoriesInitialState();
			Logger.LogEnd(Log.Instance, LogSourcePath, nameof(BindInitialState));
		}

		/// <summary>
		/// Recomputes scope flags after the Revit view or selection may have changed. Each flag is
		/// normally derived by comparison, but a true argument forces that kind of change. When
		/// neither the view nor the selection changed, the method returns without touching the UI.
		/// </summary>
		public void RefreshSelection(bool checkForActiveView, bool checkForCurrentSelection)
		{
			bool viewChanged = false;
			// The view comparison also runs when only the rules tab is in active-view scope,
			// because that tab is refreshed from the same viewChanged result further down.
			if (ActiveViewRadio.IsChecked.GetValueOrDefault() || mainWindow.RulesAndSetsControl.ActiveViewRadio.IsChecked.GetValueOrDefault())
			{
				long activeViewId = uidoc.ActiveView.Id.Value;
				// Example: the last view id was 42, the same view is still active, and isolation
				// was off but is now on; the ids match, but the isolation state differs, so
				// viewChanged is true.
				viewChanged = lastViewId != activeViewId || (lastViewId == activeViewId && IsIsloationEnabled != uidoc.ActiveView.IsTemporaryHideIsolateActive());
				if (checkForActiveView)
				{
					viewChanged = checkForActiveView;
				}
				lastViewId = uidoc.ActiveView.Id.Value;
			}
			bool selectionChanged = false;
			if (CurrentSelectionRadio.IsChecked.GetValueOrDefault())
			{
				List<ElementId> selectedIds = CategoryFilters.GetSelectedElementIds(uidoc);
				List<ElementId> currentIds = CurrentListOfSelectedElements;
				// Compared as sets, so a selection that is reordered but otherwise unchanged does
				// not trigger a refresh; a null stored list always counts as changed.
				selectionChanged = currentIds == null || !EnumerableExtensions.SetEquals(currentIds, selectedIds, EqualityComparer<ElementId>.Default);
				if (checkForCurrentSelection)
				{
					selectionChanged = checkForCurrentSelection;
				}
				CurrentListOfSelectedElements = selectedIds;
			}
			if (!selectionChanged && !viewChanged)
			{
				return;
			}
			// Both the categories and the element trees are rebuilt with the flags, so only the
			// parts that changed are recomputed.
			CategoryFilters.RefreshElementState(uidoc, Categories.GetCategoryCollections(), CurrentListOfSelectedElements, viewChanged, selectionChanged);
			List<CustomItem> items = [];
			foreach (CustomItem item in Categories.GetCustomItems())
			{
				items.Add(item);
			}
			CategoryFilters.InitSelectionBlocksForCategories(uidoc, items, CurrentListOfSelectedElements, viewChanged, selectionChanged, null);
			if (CurrentListOfSelectedElements.Count > 0 && Categories.GetCategoryCollections().Any((CategoryCollection c) => c.CurrentFilter.IsSelectedInView))
			{
				CurrentSelectionRadio.IsEnabled = true;
			}
			// In current-selection scope, or in active-view scope after a view change, the rows
			// are rebuilt from the refreshed trees. In any other case only the grid bindings and
			// the isolate button are updated.
			if (CurrentSelectionRadio.IsChecked.GetValueOrDefault() || (viewChanged && ActiveViewRadio.IsChecked.GetValueOrDefault()))
			{
				if (CategoryTree.ItemsSource != null)
				{
					CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
				}
				ItemsFiltering(null, false);
			}
			else
			{
				FilterCollectionCache.BindCategoriesAndSelection(uidoc, ElementsGrid, IsolateButton, ControlType.Filter);
			}
			mainWindow.RulesAndSetsControl.RefreshActiveView(viewChanged);
			// Stored after the refresh so the next call compares against the isolation state seen
			// now.
			IsIsloationEnabled = uidoc.ActiveView.IsTemporaryHideIsolateActive();
			mainWindow.RefreshActiveTab();
		}

		/// <summary>
		/// Re-enables both limited scopes. When ap is false, it forces whole-model scope. Checking
		/// WholeModelRadio unchecks the other radios in the group, so both are then disabled.
		/// </summary>
		internal void ApplyRadioState(bool ap)
		{
			CurrentSelectionRadio.IsEnabled = true;
			ActiveViewRadio.IsEnabled = true;
			if (!ap)
			{
				WholeModelRadio.IsChecked = true;
				if (!CurrentSelectionRadio.IsChecked.GetValueOrDefault())
				{
					CurrentSelectionRadio.IsEnabled = false;
				}
				if (!ActiveViewRadio.IsChecked.GetValueOrDefault())
				{
					ActiveViewRadio.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// Clears every checked leaf, category and grid row, replaces the shared template with a
		/// fresh one, then rebuilds the panel through BindInitialState as if the control were new.
		/// </summary>
		internal void ResetAll()
		{
			Logger.LogStart(Log.Instance, LogSourcePath, "Reset");
			List<CustomItem> newparametersSelections = [];
			foreach (CustomItem item in Categories.GetCustomItems())
			{
				// Leaves are collected across every category before any is unchecked, so no nested
				// item keeps its check.
				CustomItem.CollectLeafItems(item, newparametersSelections, false);
			}
			foreach (CustomItem item2 in newparametersSelections)
			{
				item2.IsChecked = false;
			}
			ElementsGrid.ItemsSource = null;
			AllCategoriesCheck.IsChecked = false;
			SelectAllFamiliesCheck.IsChecked = false;
			foreach (CategoryCollection item3 in Categories.GetCategoryCollections())
			{
				item3.IsChecked = false;
			}
			CategoryTree.ItemsSource = null;
			CategoryFilterCombo.SelectedItems = null;
			ParameterTypeCombo.ItemsSource = null;
			CurrentTemPlateInfo = new TemPlateInfo();
			BindInitialState(CurrentListOfSelectedElements);
			SetCountForCategory();
			Logger.LogEnd(Log.Instance, LogSourcePath, "Reset");
		}

		/// <summary>
		/// Binds the tree through the default collection view so that EditorTextFilter runs on
		/// every Refresh. The parameter type list offers every ParameterFilterTypes value and
		/// starts on the template's default type.
		/// </summary>
		private void BindCategoriesInitialState()
		{
			ICollectionView viewSource = CollectionViewSource.GetDefaultView(Categories.GetCategoryCollections());
			viewSource.Filter = EditorTextFilter;
			CategoryTree.ItemsSource = viewSource;
			ParameterTypeCombo.ItemsSource = Enum.GetValues(typeof(ParameterFilterTypes)).Cast<ParameterFilterTypes>();
			ParameterTypeCombo.SelectedItem = CurrentTemPlateInfo.ParameterFilterType;
		}

		private void chkAllCategory_Checked(object sender, RoutedEventArgs e)
		{
			if (CategoryTree.ItemsSource == null)
			{
				return;
			}
			// CategoryTree.Items enumerates the filtered view, so only the categories that are
			// visible now get checked; hidden ones keep their state.
			foreach (CategoryCollection item in CategoryTree.Items)
			{
				item.IsChecked = true;
			}
			// isChecked true makes ItemsFiltering check every leaf row of the newly included
			// categories as well.
			ItemsFiltering(null, isChecked: true);
		}

		private void chkAllCategory_Unchecked(object sender, RoutedEventArgs e)
		{
			if (CategoryTree.ItemsSource == null)
			{
				return;
			}
			foreach (CategoryCollection item in CategoryTree.Items)
			{
				item.IsChecked = false;
			}
			// Called with isChecked false, so the grid is rebuilt from whatever categories are
			// still checked and no rows are ticked.
			ItemsFiltering(null);
		}

		private void CmbFilter_DropDownClosed(object sender, EventArgs e)
		{
			if (CategoryTree.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
				// Changing the category type filter can hide checked categories; ItemsFiltering
				// then drops them from the grid too, because GetChildsAndRoot works from checked
				// state and scope.
				ItemsFiltering();
			}
		}

		private void txtSearchCategory_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (CategoryTree.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
			}
		}

		private void CheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (sender is CheckBox checkBox && checkBox.DataContext is CategoryCollection category)
			{
				// Passing the category makes ItemsFiltering tick only the rows whose parent name
				// equals that category's name.
				ItemsFiltering(category);
			}
		}

		private void cbhideExistingCats_Click(object sender, RoutedEventArgs e)
		{
			if (CategoryTree.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
			}
		}

		/// <summary>
		/// Tree filter. A category stays visible only if all of these hold: one of its tags matches
		/// a selected type value, it is in scope for the checked radio button, its name contains
		/// the search text (ignoring case), and, when hiding unchecked categories, it is checked.
		/// </summary>
		public bool EditorTextFilter(object o)
		{
			if (o is not CategoryCollection fil)
			{
				return false;
			}
			List<string> filters = [];
			// Selected values are compared as strings. Example: values 1 and 3 give "1" and "3",
			// so a category tagged "3" passes this step.
			foreach (int value in CategoryFilterCombo.SelectedItems.Values)
			{
				filters.Add(value.ToString());
			}
			bool isVisible = fil.Tags.Any((string tag) => filters.Contains(tag));
			if (isVisible && ActiveViewRadio.IsChecked.GetValueOrDefault())
			{
				isVisible = fil.CurrentFilter.IsInActiveView;
			}
			if (isVisible && CurrentSelectionRadio.IsChecked.GetValueOrDefault())
			{
				isVisible = fil.CurrentFilter.IsSelectedInView;
			}
			if (isVisible && !string.IsNullOrWhiteSpace(CategorySearchBox.Text))
			{
				isVisible = fil.ColCategoryName.ContainsIgnoreCase(CategorySearchBox.Text);
			}
			if (isVisible && HideExistingCategoriesCheck.IsChecked.GetValueOrDefault())
			{
				isVisible = fil.IsChecked;
			}
			return isVisible;
		}

		private void rdWholeModel_Checked(object sender, RoutedEventArgs e)
		{
			IsForSelection = false;
			if (CategoryTree.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
				ItemsFiltering();
				mainWindow.EnableSelectionsProfile();
			}
		}

		private void rdActiveView_Checked(object sender, RoutedEventArgs e)
		{
			// Active-view scope refreshes the scope flags first, so the tree filter and the grid
			// use the view that is open now.
			IsForSelection = true;
			if (CategoryTree.ItemsSource != null)
			{
				RefreshSelection(false, false);
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
				ItemsFiltering();
				mainWindow.EnableSelectionsProfile();
			}
		}

		private void RdcurrentSelection_Checked(object sender, RoutedEventArgs e)
		{
			if (CategoryTree.ItemsSource != null)
			{
				// The true argument forces the selection to count as changed, so scope flags are
				// rebuilt even if the selected ids look the same.
				RefreshSelection(false, true);
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
				ItemsFiltering();
				mainWindow.EnableSelectionsProfileSave();
			}
		}

		/// <summary>
		/// Detaches the type handler while the template's type is applied, so this code-driven
		/// change does not store the value back or rebuild the parameter list.
		/// </summary>
		public void SetParameterType()
		{
			ParameterTypeCombo.SelectionChanged -= CmbParameterType_SelectionChanged;
			ParameterTypeCombo.SelectedItem = CurrentTemPlateInfo?.ParameterFilterType;
			ParameterTypeCombo.SelectionChanged += CmbParameterType_SelectionChanged;
		}

		private void txtSearchElements_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (CategoryTree.ItemsSource != null && ElementsGrid.ItemsSource != null)
			{
				// Row counts are summed over visible rows only, so they must be recounted whenever
				// the search text changes what the grid shows.
				CollectionViewSource.GetDefaultView(ElementsGrid.ItemsSource).Refresh();
				SetCountForCategory();
				this.SetExpantion();
			}
		}

		private void gridSelectedStatus_Click(object sender, RoutedEventArgs e)
		{
			// Copies the clicked box's state onto every highlighted row, which lets one click tick
			// or untick several selected rows at once.
			if (sender is CheckBox checkBox && checkBox.DataContext is CustomItem customItem)
			{
				foreach (CustomItem item in ElementsGrid.SelectedItems)
				{
					item.IsChecked = customItem.IsChecked;
				}
				SetCountForSelectedCategory();
				this.SetExpantion();
			}
		}

		private void BtnFamilySelectALL_Click(object sender, RoutedEventArgs e)
		{
			if (ElementsGrid.ItemsSource != null)
			{
				foreach (CustomItem item in ElementsGrid.Items)
				{
					item.IsChecked = true;
				}
				SetCountForSelectedCategory();
				this.SetExpantion();
			}
		}

		private void BtnFamilyUnSelectALL_Click(object sender, RoutedEventArgs e)
		{
			if (ElementsGrid.ItemsSource != null)
			{
				foreach (CustomItem item in ElementsGrid.Items)
				{
					item.IsChecked = false;
				}

				SetCountForSelectedCategory();
				this.SetExpantion();
			}
		}

		/// <summary>
		/// Rebuilds the element grid from the checked, in-scope categories. Categories that have no
		/// CustomItem yet are loaded through a modal progress window; if the user cancels, no
		/// leaves are added. cat or isChecked decide which leaves start ticked. The method ends by
		/// rebuilding the parameter list, the grid view, the counts and the isolate binding.
		/// </summary>
		private void ItemsFiltering(CategoryCollection cat = null, bool isChecked = false)
		{
			List<CategoryCollection> checkedCategories = GetChildsAndRoot();
			bool cancelled = false;
			List<CategoryCollection> categoriesToLoad = checkedCategories.Where((CategoryCollection c) => c.CustomItem == null).ToList();
			if (categoriesToLoad.Count != 0)
			{
				ProgressWindow progressWindow = new(uidoc, categoriesToLoad, false);
				progressWindow.Owner = mainWindow;
				progressWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				progressWindow.SelectAll = isChecked;
				progressWindow.ShowDialog();
				cancelled = progressWindow.IsCancelled;
				if (!cancelled)
				{
					// Only categories that have a CustomItem after the dialog get their selection
					// blocks initialised, with both view and selection treated as changed.
					List<CustomItem> cats = categoriesToLoad.Where((CategoryCollection c) => c.CustomItem != null).Select((CategoryCollection c) => c.CustomItem).ToList();
					CategoryFilters.InitSelectionBlocksForCategories(uidoc, cats, CurrentListOfSelectedElements, true, true, null);
				}
			}
			List<CustomItem> checkAllCats = [];
			// Deferred query: it is evaluated after the progress window runs, so categories that
			// gained a CustomItem during loading are included as well.
			IEnumerable<CategoryCollection> loadedCategories = checkedCategories.Where((CategoryCollection c) => c.CustomItem != null);
			if (!cancelled)
			{
				foreach (CategoryCollection item in loadedCategories)
				{
					CustomItem.CollectLeafItems(item.CustomItem, checkAllCats, false);
				}
			}
			// Rows are grouped by parent category, then by name. Example: (Walls, B), (Doors, Z)
			// and (Walls, A) sort to (Doors, Z), (Walls, A), (Walls, B).
			checkAllCats = checkAllCats.OrderBy((CustomItem o) => o.ParentName).ThenBy((CustomItem o) => o.Name).ToList();
			if (cat != null)
			{
				foreach (CustomItem leafItem in checkAllCats.Where((CustomItem p) => p.ParentName == cat.ColCategoryName))
				{
					leafItem.IsChecked = true;
				}
			}
			else if (isChecked)
			{
				checkAllCats.ForEach(delegate(CustomItem p)
				{
					p.IsChecked = true;
				});
			}
			foreach (CategoryCollection loadedCategory in loadedCategories)
			{
				// Every loaded category is marked included again, which undoes an earlier
				// ApplyFilters exclusion on the category node.
				loadedCategory.CustomItem.IsIncluded = true;
			}
			if (cancelled)
			{
				foreach (CategoryCollection treeCategory in CategoryTree.Items)
				{
					treeCategory.IsChecked = treeCategory.IsChecked && !categoriesToLoad.Contains(treeCategory);
				}
				// After a cancelled select-all, the header box is cleared so it no longer claims
				// every category is checked.
				if (isChecked)
				{
					AllCategoriesCheck.IsChecked = false;
				}
			}
			Categories.GetCategoryCollections().Where((CategoryCollection p) => p.IsChecked).ToList()
				.ForEach(delegate(CategoryCollection p)
				{
					p.CustomItem.IsSelected = true;
				});
			// The parameter list is built from the new leaf set before the grid is bound, so only
			// parameters those rows carry are offered.
			FilterParameters(checkAllCats);
			ICollectionView viewSource = CollectionViewSource.GetDefaultView(checkAllCats);
			viewSource.Filter = GridViewFilter;
			ElementsGrid.ItemsSource = viewSource;
			SetCountForCategory();
			FilterCollectionCache.BindCategoriesAndSelection(uidoc, ElementsGrid, IsolateButton, ControlType.Filter);
			this.SetExpantion();
		}

		/// <summary>
		/// Returns the checked categories, limited to the active radio scope.
		/// </summary>
		private List<CategoryCollection> GetChildsAndRoot()
		{
			List<CategoryCollection> list = [];
			list.AddRange(Categories.GetCategoryCollections().Where((CategoryCollection p) => p.IsChecked).ToList());
			if (CurrentSelectionRadio.IsChecked == true)
			{
				list = list.Where((CategoryCollection p) => p.CurrentFilter.IsSelectedInView).ToList();
			}
			if (ActiveViewRadio.IsChecked == true)
			{
				list = list.Where((CategoryCollection p) => p.CurrentFilter.IsInActiveView).ToList();
			}
			return list;
		}

		/// <summary>
		/// Expands the category tree's items of the checked categories, whose rows the grid shows,
		/// and collapses the others; run after the grid's rows or ticks change.
		/// </summary>
		internal void SetExpantion()
		{
			foreach (CategoryCollection category in CategoryTree.Items)
			{
				if (CategoryTree.ItemContainerGenerator.ContainerFromItem(category) is TreeViewItem item)
				{
					item.IsExpanded = category.IsChecked;
				}
			}
		}

		/// <summary>
		/// Fills the parameter name list for the given leaves and type. A localized "None" entry is
		/// always put at index 0, so SelectedIndex &gt; 0 elsewhere in this class means a real
		/// parameter is chosen.
		/// </summary>
		private void FilterParameters(List<CustomItem> items)
		{
			ParameterFilterTypes filterType = (ParameterFilterTypes)ParameterTypeCombo.SelectedItem;
			List<ParameterInfo> parameters = CustomItem.CollectParameters(items, filterType);
			ParameterInfo selectedParameter = CurrentTemPlateInfo.ParameterFilter;
			ParameterInfo noneParameter = new()
			{
				Name = Extensions.StringExtension.MultiLanguageResource("None"),
				FilterType = FilterTypes.None
			};
			parameters.Insert(0, noneParameter);
			ParameterNameCombo.ItemsSource = parameters;
			// A saved parameter is matched by name only. If no entry has that name, a warning
			// naming the parameter and its storage type goes to the report center, and no entry is
			// selected.
			if (selectedParameter != null)
			{
				ParameterInfo match = parameters.FirstOrDefault((ParameterInfo p) => p.Name == selectedParameter.Name);
				if (match != null)
				{
					ParameterNameCombo.SelectedItem = match;
					return;
				}
				ObservableCollection<Report> reports = ReportCollector.Instance.Reports;
				OFReport report = new();
				report.State = ReportStates.Warning;
				report.Message = string.Format(Extensions.StringExtension.MultiLanguageResource("ParameterNotFound"), selectedParameter.Name, selectedParameter.StorageType);
				reports.Add(report);
				return;
			}
			ParameterNameCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// Grid row filter, run in order: active-view scope, then current-selection scope, then the
		/// row must be matched with at least one matched child, then the search text must appear in
		/// the parent name, name or type name (ignoring case).
		/// </summary>
		public bool GridViewFilter(object o)
		{
			if (o is not CustomItem customItem)
			{
				return false;
			}
			bool result = false;
			if (ActiveViewRadio.IsChecked == true)
			{
				if (customItem.ActiveFilter.IsInActiveView)
				{
					result = true;
				}
			}
			else
			{
				result = true;
			}
			if (result)
			{
				result = false;
				if (CurrentSelectionRadio.IsChecked == true)
				{
					if (customItem.ActiveFilter.IsSelectedInView)
					{
						result = true;
					}
				}
				else
				{
					result = true;
				}
			}
			if (result)
			{
				result = customItem.IsMatched;
				if (result)
				{
					result = customItem.GetAllChildren().FirstOrDefault((CustomItem p) => p.IsMatched) != null;
				}
			}
			if (result)
			{
				string text = ElementSearchBox.Text;
				if (!string.IsNullOrWhiteSpace(text))
				{
					result = customItem.ParentName.ContainsIgnoreCase(text) || customItem.Name.ContainsIgnoreCase(text) || customItem.TypeName.ContainsIgnoreCase(text);
				}
			}
			return result;
		}

		/// <summary>
		/// Sets each visible row's ElementsCount to the number of its children in the current
		/// scope, and keeps the total for the isolate button text.
		/// </summary>
		internal void SetCountForCategory()
		{
			int totalCount = 0;
			foreach (CustomItem customItem in ElementsGrid.Items)
			{
				List<CustomItem> childItems = customItem.GetChildItems(ActiveViewRadio.IsChecked.GetValueOrDefault(), CurrentSelectionRadio.IsChecked.GetValueOrDefault());
				customItem.ElementsCount = childItems.Count;
				totalCount += customItem.ElementsCount;
			}
			selectedElementsCount = totalCount;
			SetCountForSelectedCategory();
		}

		/// <summary>
		/// Example: visible rows counting 3 and 5 with only the first ticked give a total of 8 and
		/// a selected count of 3, and both numbers are formatted into the localized button text.
		/// </summary>
		private void SetCountForSelectedCategory()
		{
			int checkedCount = 0;
			foreach (CustomItem customItem in ElementsGrid.Items)
			{
				if (customItem.IsChecked)
				{
					checkedCount += customItem.ElementsCount;
				}
			}
			(DataContext as FilterControlViewModel).IsolateButtonText = string.Format(Extensions.StringExtension.MultiLanguageResource("btnIsolateElements"), selectedElementsCount, checkedCount);
		}

		/// <summary>
		/// Gathers the distinct candidate values of the chosen parameter over the checked
		/// categories' leaves that exist in the current scope, and loads them into the value box's
		/// autocomplete by filter type.
		/// </summary>
		public void GetValues()
		{
			ViewSelectionMode viewSelectionMode = YieldCheckedViewSelectionItem();
			List<CustomItem> parameterInfos = [];
			foreach (CategoryCollection category in Categories.GetCategoryCollections().Where((CategoryCollection p) => p.IsChecked))
			{
				CustomItem.CollectLeafItems(category.CustomItem, parameterInfos, false);
			}
			parameterInfos = parameterInfos.Where((CustomItem p) => p.ExistsIn(viewSelectionMode)).ToList();
			ParameterFilterTypes selectedParameterFilter = (ParameterFilterTypes)ParameterTypeCombo.SelectedItem;
			// Assumes a real parameter is chosen; it is only called after SelectedIndex > 0 has
			// been checked.
			ParameterInfo selectedParameterInfo = (ParameterInfo)ParameterNameCombo.SelectedItem;
			List<string> parameterValues = FilterCollectionCache.GetValues(parameterInfos, selectedParameterInfo, selectedParameterFilter);
			ParamFilterValue.ApplyFilterValues(ValueSearchBox, parameterValues, selectedParameterInfo.FilterType);
		}

		/// <summary>
		/// Resets the matched flag on the node and all its descendants, applies the radio scope,
		/// then keeps only the descendants that pass the value condition. Survivors are flagged
		/// matched and returned. The node's own flag reflects scope only.
		/// </summary>
		private List<CustomItem> FindElements(CustomItem parameterInfo)
		{
			List<CustomItem> list = parameterInfo.GetAllChildren();
			list.ForEach(delegate(CustomItem p)
			{
				p.IsMatched = false;
			});
			parameterInfo.IsMatched = false;
			if (ActiveViewRadio.IsChecked.GetValueOrDefault())
			{
				parameterInfo.IsMatched = parameterInfo.ActiveFilter.IsInActiveView;
				list = list.Where((CustomItem p) => p.ActiveFilter.IsInActiveView).ToList();
			}
			else if (CurrentSelectionRadio.IsChecked.GetValueOrDefault())
			{
				parameterInfo.IsMatched = parameterInfo.ActiveFilter.IsSelectedInView;
				list = list.Where((CustomItem p) => p.ActiveFilter.IsSelectedInView).ToList();
			}
			else
			{
				parameterInfo.IsMatched = true;
			}
			ParameterFilterTypes selectedParameterFilter = (ParameterFilterTypes)ParameterTypeCombo.SelectedItem;
			List<CustomItem> matchingItems = [];
			foreach (CustomItem item in list)
			{
				// The value condition applies only for a value-filter type with a real parameter
				// chosen; otherwise every in-scope descendant is kept.
				if (FilterCollectionCache.IsValueFilter(selectedParameterFilter) && ParameterNameCombo.SelectedIndex > 0)
				{
					ParameterInfo selectedParameterInfo = (ParameterInfo)ParameterNameCombo.SelectedItem;
					if (!item.CheckParameterName(selectedParameterInfo) || !item.ParsFilterValues(selectedParameterInfo, (ParamValueFilters)ParameterValueCombo.SelectedValue, ValueSearchBox.Text))
					{
						continue;
					}
				}
				matchingItems.Add(item);
			}
			list = matchingItems;
			list.ForEach(delegate(CustomItem p)
			{
				p.IsMatched = true;
			});
			return list;
		}

		internal void SelectElementsInModel()
		{
			try
			{
				List<ElementId> elements = mainWindow.GetValidatedElements(false);
				if (elements.Count > 0)
				{
					this.SelectFromMainWindow(elements);
					uidoc.Selection.SetElementIds(elements);
					RefreshSelection(false, false);
				}
			}
			catch (Exception ex)
			{
				SelectionLabels.ShowMessage(ex);
			}
		}

		/// <summary>
		/// Takes the ids the window is about to select in the model as the tab's current selection,
		/// so the selection the window makes itself is not taken for a change of selection on the
		/// next refresh.
		/// </summary>
		internal void SelectFromMainWindow(List<ElementId> elementIds)
		{
			CurrentListOfSelectedElements = elementIds;
		}

		private void btnIsolate_Click(object sender, RoutedEventArgs e)
		{
			Logger.LogButton(ControlType.Filter);
			if (IsolateButton.IsChecked.GetValueOrDefault())
			{
				if (doc.ActiveView.IsTemporaryHideIsolateActive())
				{
					doc.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
				}
				List<ElementId> elementIds = FilterCollectionCache.FillDoc(doc, mainWindow, ElementsGrid, ActiveViewRadio.IsChecked.GetValueOrDefault(), CurrentSelectionRadio.IsChecked.GetValueOrDefault());
				if (elementIds != null && elementIds.Count > 0)
				{
					IsolateViewCommand command = new();
					command.ElementIds = elementIds;
					command.TaskFinished += TaskFinished;
					GeneralFunction.RaiseEvent(RevitApplication.EventHandler, command);
					RevitApplication.EventHandler.Raise();
					return;
				}
				IsolateButton.IsChecked = false;
				return;
			}
			DisableTemporaryIsolateCommand disableCommand = new();
			disableCommand.TaskFinished += TaskFinished;
			GeneralFunction.RaiseEvent(RevitApplication.EventHandler, disableCommand);
			RevitApplication.EventHandler.Raise();
		}

		/// <summary>
		/// The elements of one grid row in the given scope (active view, current selection) when the
		/// row is ticked, none otherwise: the main window gathers the checked elements row by row.
		/// </summary>
		internal List<ElementId> GetSelectedElementIdsFromCustomItem(CustomItem item, bool isActiveView, bool isSelection) =>
			item.IsChecked ? item.GetElementIds(isActiveView, isSelection) : new List<ElementId>();

		public void TaskFinished()
		{
			RefreshSelection(true, false);
		}

		/// <summary>
		/// Handles a change of parameter name. For a real parameter it enables the value controls,
		/// shows the yes/no list or the text box by filter type, loads candidate values and
		/// conditions, and restores any condition and value held in the template. Selecting "None"
		/// disables and clears the value controls.
		/// </summary>
		private void CmbParameterValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ParameterNameCombo.ItemsSource == null)
			{
				SetParameterFilterControls();
				return;
			}
			if (ParameterNameCombo.SelectedIndex > 0)
			{
				// Read before any control changes, because the template fields are cleared at the
				// end of this branch.
				string valueCondition = CurrentTemPlateInfo.FilterConidtion;
				string dataTypeValue = CurrentTemPlateInfo.FilterValue;
				ParameterInfo pInfo = (ParameterInfo)ParameterNameCombo.SelectedItem;
				ParameterValueCombo.IsEnabled = true;
				ValueSearchBox.IsEnabled = true;
				ParamFilterValue.ResetAutoComplete(ValueSearchBox);
				ParameterValueCombo.ItemsSource = null;
				Dictionary<string, string> dictionary = ValueConditions.FillYesOrNoListTypes();
				YesNoCombo.ItemsSource = dictionary;
				if (pInfo.FilterType == FilterTypes.YesOrNo)
				{
					ValueSearchBox.Visibility = System.Windows.Visibility.Hidden;
					YesNoCombo.Visibility = System.Windows.Visibility.Visible;
				}
				else
				{
					ValueSearchBox.Visibility = System.Windows.Visibility.Visible;
					YesNoCombo.Visibility = System.Windows.Visibility.Hidden;
				}
				GetValues();
				Dictionary<string, ParamValueFilters> conditions = ValueConditions.FillParameterValueFilter(pInfo.FilterType);
				ParameterValueCombo.ItemsSource = conditions;
				KeyValuePair<string, ParamValueFilters> condition = default;
				if (!string.IsNullOrWhiteSpace(valueCondition))
				{
					condition = conditions.FirstOrDefault((KeyValuePair<string, ParamValueFilters> m) => m.Key == valueCondition);
				}
				// A default KeyValuePair has a null Key, so this is true only when a saved
				// condition matched one of the offered conditions.
				if (condition.Key != null)
				{
					ParameterValueCombo.SelectedItem = condition;
					if (pInfo.FilterType == FilterTypes.NumberFilter)
					{
						if (dataTypeValue != null)
						{
							ValueSearchBox.Text = dataTypeValue;
						}
					}
					else if (pInfo.FilterType == FilterTypes.YesOrNo)
					{
						// For yes/no parameters, the saved condition text also selects the
						// matching entry of the yes/no list.
						KeyValuePair<string, string> keyValuePair = dictionary.FirstOrDefault((KeyValuePair<string, string> p) => p.Key == valueCondition);
						if (keyValuePair.Key != null)
						{
							YesNoCombo.SelectedItem = keyValuePair;
						}
					}
					else
					{
						ValueSearchBox.Text = dataTypeValue;
					}
				}
				else
				{
					ParameterValueCombo.SelectedIndex = 0;
					ValueSearchBox.Text = "";
				}
				// Cleared so the saved condition and value are applied once, right after a
				// template loads, and not reapplied when the user later picks another parameter.
				CurrentTemPlateInfo.FilterValue = "";
				CurrentTemPlateInfo.FilterConidtion = "";
				return;
			}
			ParameterValueCombo.ItemsSource = null;
			ParameterValueCombo.IsEnabled = false;
			SetParameterFilterControls();
		}

		private void SetParameterFilterControls()
		{
			ValueSearchBox.Visibility = System.Windows.Visibility.Visible;
			YesNoCombo.Visibility = System.Windows.Visibility.Hidden;
			ValueSearchBox.IsEnabled = false;
			ValueSearchBox.Text = "";
		}

		private void btnFilterApply_Click(object sender, RoutedEventArgs e)
		{
			ApplyFilters();
		}

		/// <summary>
		/// Copies the chosen yes/no value or autocomplete item into the value box text, because the
		/// per-item filter reads only that text. It then filters every in-scope leaf, refreshes the
		/// grid, and recounts.
		/// </summary>
		internal void ApplyFilters()
		{
			if (YesNoCombo.Visibility == System.Windows.Visibility.Visible)
			{
				ValueSearchBox.Text = YesNoCombo.SelectedValue == null ? "" : (string)YesNoCombo.SelectedValue;
			}
			else if (ValueSearchBox.SelectedItem != null)
			{
				ValueSearchBox.Text = ValueSearchBox.SelectedItem.ToString().Trim();
			}
			foreach (CustomItem item in GetItemsAndSubItems())
			{
				ApplyFilters(item);
			}
			if (ElementsGrid.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(ElementsGrid.ItemsSource).Refresh();
			}
			SetCountForCategory();
		}

		/// <summary>
		/// Marks a leaf matched if FindElements keeps any descendant, or if no real parameter is
		/// chosen or its own value passes. Otherwise the leaf is excluded and an empty list is
		/// returned. With type None, FindElements is skipped and only the leaf-level check decides.
		/// </summary>
		private List<CustomItem> ApplyFilters(CustomItem parameter)
		{
			bool matchesCondition = true;
			ParameterFilterTypes selectedFilterType = (ParameterFilterTypes)ParameterTypeCombo.SelectedItem;
			ParameterInfo selectedParameterInfo = (ParameterInfo)ParameterNameCombo.SelectedItem;
			if (ParameterNameCombo.SelectedIndex > 0)
			{
				matchesCondition = false;
				if (FilterCollectionCache.ContainsIn(selectedFilterType))
				{
					if (parameter.CheckParameterName(selectedParameterInfo))
					{
						matchesCondition = parameter.ParsFilterValues(selectedParameterInfo, (ParamValueFilters)ParameterValueCombo.SelectedValue, ValueSearchBox.Text);
					}
				}
			}
			List<CustomItem> list = [];
			if (selectedFilterType != ParameterFilterTypes.None)
			{
				list = FindElements(parameter);
			}
			if (list.Count > 0)
			{
				parameter.IsMatched = true;
				return list;
			}
			if (matchesCondition)
			{
				list = parameter.GetAllChildren();
				parameter.IsMatched = true;
				list.ForEach(delegate(CustomItem p)
				{
					p.IsMatched = true;
				});
				return list;
			}
			// Only this outcome clears IsIncluded; btnClearApply_Click and ItemsFiltering set it
			// back.
			parameter.IsIncluded = false;
			return [];
		}

		private void btnClearApply_Click(object sender, RoutedEventArgs e)
		{
			ParameterNameCombo.SelectedIndex = 0;
			// Resets the parameter to "None" and the type combo to its second entry, which also
			// rebuilds the parameter list through the type handler.
			ParameterTypeCombo.SelectedIndex = 1;
			YesNoCombo.Visibility = System.Windows.Visibility.Hidden;
			ValueSearchBox.Visibility = System.Windows.Visibility.Visible;
			ParamFilterValue.ResetAutoComplete(ValueSearchBox);
			ValueSearchBox.Clear();
			// Every descendant of each checked category is included again, undoing exclusions from
			// earlier ApplyFilters runs.
			foreach (CategoryCollection category in Categories.GetCategoryCollections().Where((CategoryCollection p) => p.IsChecked))
			{
				foreach (CustomItem item in category.CustomItem.GetAllChildren())
				{
					item.IsIncluded = true;
				}
			}
			if (ElementsGrid.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(ElementsGrid.ItemsSource).Refresh();
			}
			SetCountForCategory();
		}

		private void CmbParameterType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ParameterTypeCombo.SelectedValue == null)
			{
				return;
			}
			// Stored in the shared template so the choice persists across rebuilds; the parameter
			// list then offers only parameters of this type.
			CurrentTemPlateInfo.ParameterFilterType = (ParameterFilterTypes)ParameterTypeCombo.SelectedValue;
			List<CustomItem> parameterInfos = GetItemsAndSubItems();
			FilterParameters(parameterInfos);
		}

		private List<CustomItem> GetItemsAndSubItems()
		{
			List<CustomItem> list = [];
			foreach (CategoryCollection item in GetChildsAndRoot())
			{
				CustomItem.CollectLeafItems(item.CustomItem, list, false);
			}
			return list;
		}

		private void BtnExportToExcel_Click(object sender, RoutedEventArgs e)
		{
			FilterCollectionCache.ExportToExcel(uidoc, ElementsGrid, false, false);
		}

		/// <summary>
		/// Only proceeds when the main window returns at least one validated id. The new set is
		/// added to the shared list through RefreshButtonSelection.
		/// </summary>
		private void btnSaveAsSelections_Click(object sender, RoutedEventArgs e)
		{
			List<ElementId> elementIds = mainWindow.GetValidatedElements(true);
			if (elementIds.Count > 0)
			{
				FilterCollectionCache.SaveSelectionToApplicationProfile(doc, mainWindow, elementIds, RefreshButtonSelection);
			}
		}

		private void RefreshButtonSelection(SelectionInfo sInfo)
		{
			SelectionInfo.SavedSelections.Add(sInfo);
		}

		/// <summary>
		/// The save, group, isolate and section box controls are enabled only when the ticked rows
		/// yield at least one element id in the current scope.
		/// </summary>
		public void ToggleSelectionControls()
		{
			List<ElementId> selectedElementsId = [];
			foreach (CustomItem customItem in ElementsGrid.Items)
			{
				if (customItem.IsChecked)
				{
					selectedElementsId.AddRange(customItem.GetElementIds(ActiveViewRadio.IsChecked.GetValueOrDefault(), CurrentSelectionRadio.IsChecked.GetValueOrDefault()));
				}
			}
			if (selectedElementsId.Count == 0)
			{
				SaveSelectionsButton.IsEnabled = false;
				GroupCombo.IsEnabled = false;
				IsolateButton.IsEnabled = false;
				SectionBoxButton.IsEnabled = false;
				return;
			}
			SaveSelectionsButton.IsEnabled = true;
			GroupCombo.IsEnabled = true;
			IsolateButton.IsEnabled = true;
			SectionBoxButton.IsEnabled = true;
		}

		/// <summary>
		/// Uses highlighted rows (SelectedItems), not ticked ones, so the context menu acts on what
		/// the user right-clicked.
		/// </summary>
		private void dgContextHighLightElements_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				List<ElementId> elementsId = GetHighlightsId();
				if (elementsId.Count > 0)
				{
					this.SelectFromMainWindow(elementsId);
					uidoc.Selection.SetElementIds(elementsId);
				}
			}
			catch (Exception ex)
			{
				SelectionLabels.ShowMessage(ex);
			}
		}

		private void dgZoomToHighLightedElements_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				List<ElementId> elementIds = GetHighlightsId();
				if (elementIds.Count > 0)
				{
					this.SelectFromMainWindow(elementIds);
					uidoc.Selection.SetElementIds(elementIds);
					// Selection is set first, and then the view zooms to the same elements.
					uidoc.ShowElements(elementIds);
				}
			}
			catch (Exception ex)
			{
				SelectionLabels.ShowMessage(ex);
			}
		}

		private List<ElementId> GetHighlightsId()
		{
			List<ElementId> elementsId = [];
			foreach (CustomItem customItem in ElementsGrid.SelectedItems)
			{
				elementsId.AddRange(customItem.GetElementIds(ActiveViewRadio.IsChecked.GetValueOrDefault(), CurrentSelectionRadio.IsChecked.GetValueOrDefault()));
			}
			return elementsId;
		}

		/// <summary>
		/// Suppresses the menu unless the right-click hit a row and at least one row is
		/// highlighted. If isolation is no longer active while the menu still offers to hide, it
		/// resets the item to the show state.
		/// </summary>
		private void dgSelectedFamilies_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			if (!isMouseRightClick || ElementsGrid.SelectedItems.Count == 0)
			{
				e.Handled = true;
			}
			isMouseRightClick = false;
			if (!doc.ActiveView.IsTemporaryHideIsolateActive() && !showFamilies)
			{
				showFamilies = true;
				IsolateMenuItem.Header = Extensions.StringExtension.MultiLanguageResource("dgshowElements");
			}
		}

		private void dgSelectedFamilies_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Walks up the visual tree from the clicked element; a DataGridRow ancestor means the
			// click was on a row and not on a header or empty space.
			for (DependencyObject dependencyObject = e.OriginalSource as DependencyObject; dependencyObject != null; dependencyObject = VisualTreeHelper.GetParent(dependencyObject))
			{
				if (dependencyObject is DataGridRow)
				{
					isMouseRightClick = true;
					return;
				}
			}
		}

		private void dgIsolateHighLightedElements_Click(object sender, RoutedEventArgs e)
		{
			if (showFamilies)
			{
				if (doc.ActiveView.IsTemporaryHideIsolateActive())
				{
					doc.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
				}
				List<ElementId> highlightId = GetHighlightsId();
				// Ids for which IsSameViewType returns true are split off and left out of the
				// isolate; when any exist, a balloon tip reports them.
				List<ElementId> elementsForAllSelections = highlightId.Where(IsSameViewType).ToList();
				highlightId = highlightId.Except(elementsForAllSelections).ToList();
				string text = "";
				if (elementsForAllSelections.Count > 0)
				{
					text = text + Extensions.StringExtension.MultiLanguageResource("SelectOtherElementInView") + " ";
					if (highlightId.Count == 0)
					{
						// Null marks that every highlighted id was split off, so the code falls
						// through to the "nothing to show" message.
						highlightId = null;
					}
				}
				if (highlightId != null && highlightId.Count > 0)
				{
					if (elementsForAllSelections.Count > 0)
					{
						AlneNex.One.Commons.UI.Windows.ShowMessage.Show(text, mainWindow, 250d);
					}
					IsolateViewCommand command = new();
					command.ElementIds = highlightId;
					GeneralFunction.RaiseEvent(RevitApplication.EventHandler, command);
					// The callback flips showFamilies only after the command has run, so the menu
					// header changes only once the isolate or reset has actually happened.
					command.TaskFinished += HideCatTaskFinished;
					RevitApplication.EventHandler.Raise();
					return;
				}
				text = text + Extensions.StringExtension.MultiLanguageResource("noElementToBeShow");
				AlneNex.One.Commons.UI.Windows.ShowMessage.Show(text, mainWindow, 250d);
				return;
			}
			DisableTemporaryIsolateCommand disableCommand = new();
			GeneralFunction.RaiseEvent(RevitApplication.EventHandler, disableCommand);
			disableCommand.TaskFinished += HideCatTaskFinished;
			RevitApplication.EventHandler.Raise();
		}

		/// <summary>
		/// True for an id whose element is a view: a view can't be isolated in a view.
		/// </summary>
		private bool IsSameViewType(ElementId elementId)
		{
			return doc.GetElement(elementId) is View;
		}

		/// <summary>
		/// Flips the show/hide state and sets the menu header to match.
		/// </summary>
		private void HideCatTaskFinished()
		{
			showFamilies = !showFamilies;
			if (showFamilies)
			{
				IsolateMenuItem.Header = Extensions.StringExtension.MultiLanguageResource("dgshowElements");
				return;
			}
			IsolateMenuItem.Header = Extensions.StringExtension.MultiLanguageResource("dgHideElements");
		}

		private void SectionBoxBtn_Click(object sender, RoutedEventArgs e)
		{
			// Uses the main window's checked elements, not the grid highlights; ids are resolved
			// to elements in this document.
			List<Element> selectedElements = mainWindow.CollectCheckedElements().Select(GetElement).ToList();
			AlneNex.One.SectionBox.Helpers.SectionBoxManager.ShowSectionBox("OneFilter", uidoc, SectionBoxPluginOpened.FromPlugin, Log.Instance, selectedElements, mainWindow);
		}

		/// <summary>
		/// Ticks the category rows the loaded selection profile names and clears the others, so the
		/// scope's refresh that follows builds the grid from the profile's categories.
		/// </summary>
		internal void RefreshCheckedAppFilterProfiles()
		{
			List<long> profileCategories = CurrentTemPlateInfo.SelectedCategories ?? [];
			foreach (CategoryCollection category in Categories.GetCategoryCollections())
			{
				category.IsChecked = profileCategories.Contains(category.CateGorieId);
			}
			if (CategoryTree.ItemsSource != null)
			{
				CollectionViewSource.GetDefaultView(CategoryTree.ItemsSource).Refresh();
			}
		}

		/// <summary>
		/// Stops what the tab follows when the window unloads: its view model's listening for the
		/// window's Visualize click (the Rules &amp; Sets tab's UnSubscribe does the same for its own).
		/// </summary>
		internal void StopAllTracing()
		{
			EventAggregator.Instance.Unsubscribe<int>(DataContext, CommonLibrary.Messaging.Context.VisualizeButtonClicked);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Initialization of the host window's view model waits until the control is loaded, so
			// the window exists.
			Window.GetWindow(this).GetViewModel().InitializeViewModel();
			this.NotifyLoaded();
		}

		/// <summary>
		/// Active view takes precedence over current selection. If the DataContext is not the view
		/// model, whole model is returned.
		/// </summary>
		private ViewSelectionMode YieldCheckedViewSelectionItem()
		{
			if (DataContext is FilterControlViewModel filterControlViewModel)
			{
				if (filterControlViewModel.IsActiveViewChecked)
				{
					return ViewSelectionMode.ActiveView;
				}
				return (filterControlViewModel.IsCurrentSelectionChecked ? ViewSelectionMode.CurrentSelection : ViewSelectionMode.WholeModel);
			}
			return ViewSelectionMode.WholeModel;
		}

		private Element GetElement(ElementId ElementID)
		{
			return doc.GetElement(ElementID);
		}
	}
}
