/*
 * Process-wide static holders for category and element lists, each kept in a full and a filtered
 * form, plus a parameter-info lookup keyed by a long id. Nothing here fills them; Reset empties them. Any code can
 * read or replace each list through its property, so every reader sees whatever was assigned last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.Enums;
using CategoryCollection = AlneNex.One.OneFilter.CategoryCollection;
using CustomItem = AlneNex.One.OneFilter.Models.CustomItem;
using ParameterInfo = AlneNex.One.OneFilter.Models.ParameterInfo;

namespace Support
{
    internal static partial class FilterCollectionCache
    {
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it. The other three lists
        /// behave the same way, and readers must allow for null before the first load.
        /// </summary>
        private static List<CategoryCollection> _allCatCollection;

        private static List<CustomItem> _allElementCollection;

        private static List<CategoryCollection> _filterAllCatCollection;

        private static List<CustomItem> _filterAllElementCollection;

        internal static List<CategoryCollection> AllCatCollection
        {
            get => _allCatCollection;
            set => _allCatCollection = value;
        }

        internal static List<CustomItem> AllElementCollection
        {
            get => _allElementCollection;
            set => _allElementCollection = value;
        }

        internal static List<CategoryCollection> FilterAllCatCollection
        {
            get => _filterAllCatCollection;
            set => _filterAllCatCollection = value;
        }

        internal static List<CustomItem> FilterAllElementCollection
        {
            get => _filterAllElementCollection;
            set => _filterAllElementCollection = value;
        }

        /// <summary>
        /// Forgets the lists and the filter's category rows and trees, so the next window loads
        /// them from the document again.
        /// </summary>
        internal static void Reset()
        {
            _allCatCollection = _filterAllCatCollection = null;
            _allElementCollection = _filterAllElementCollection = null;
            AlneNex.One.OneFilter.Utils.ListCategoryFilter = null;
            AlneNex.One.OneFilter.Constant.SelectedTreeForSetting = new List<CategoryCollection>();
            AlneNex.One.OneFilter.Constant.SelectedTreeForNameView = new List<CustomItem>();
            AlneNex.One.OneFilter.Constant.OriginalTreeForNameView = new List<CustomItem>();
        }

        /// <summary>
        /// The distinct values the parameter has on the given type rows (Type), on their elements
        /// (Instance) or on both, in order: the value box's suggestions.
        /// </summary>
        internal static List<string> GetValues(List<CustomItem> items, ParameterInfo parameter, ParameterFilterTypes kind)
        {
            var nodes = kind == ParameterFilterTypes.Instance ? new List<CustomItem>() : items.ToList();
            if (kind != ParameterFilterTypes.Type)
            {
                nodes.AddRange(items.SelectMany(i => i.Children));
            }
            return nodes.Where(n => n.ParameterInfoCollection.ContainsKey(parameter.Name)).SelectMany(n => n.ParameterInfoCollection[parameter.Name])
                .Where(p => p.HasValue && p.Value != null).Select(p => p.Value).Distinct().OrderBy(v => v).ToList();
        }
    }

    /// <summary>
    /// The Filter and Rules &amp; Sets tabs' grid helpers (written from their callers): the category
    /// type box, the checked rows' elements, the isolate button's state, saving and exporting.
    /// </summary>
    internal static partial class FilterCollectionCache
    {
        internal static List<string> GetParameterValues(List<CustomItem> items, ParameterInfo parameter, ParameterFilterTypes kind) => GetValues(items, parameter, kind);

        /// <summary>Instance (and Both) rules are checked on a row's elements.</summary>
        internal static bool IsValueFilter(ParameterFilterTypes kind) => kind != ParameterFilterTypes.Type;

        /// <summary>Type (and Both) rules are checked on the type row itself.</summary>
        internal static bool ContainsIn(ParameterFilterTypes kind) => kind != ParameterFilterTypes.Instance;

        /// <summary>Fills the category type box with the disciplines (name to number), all ticked.</summary>
        internal static void InitFilterTypes(MultiSelectComboBox combo)
        {
            combo.ItemsSource = System.Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>().ToDictionary(d => d.ToString(), d => (object)(int)d);
            combo.SelectedItems = new Dictionary<string, object>(combo.ItemsSource);
        }

        internal static void UnCheckAllLeaves(MultiSelectComboBox combo)
        {
            InitFilterTypes(combo);
            combo.SelectedItems = new Dictionary<string, object>();
        }

        internal static void RefreshCategoryListView(MultiSelectComboBox combo) => combo.SelectedItems = new Dictionary<string, object>(combo.SelectedItems ?? new Dictionary<string, object>());

        /// <summary>The elements of the grid's ticked rows in the given scope.</summary>
        internal static List<ElementId> GetSelectedElementIds(Document doc, Window owner, DataGrid grid, bool isActiveView, bool isSelection) =>
            grid.Items.OfType<CustomItem>().Where(i => i.IsChecked).SelectMany(i => i.GetElementIds(isActiveView, isSelection)).ToList();

        internal static List<ElementId> FillDoc(Document doc, Window owner, DataGrid grid, bool isActiveView, bool isSelection) => GetSelectedElementIds(doc, owner, grid, isActiveView, isSelection);

        /// <summary>The isolate button shows on while the active view has a temporary isolation.</summary>
        internal static void AddButtons(UIDocument uidoc, DataGrid grid, LeftStripToggleButton isolateButton, ControlType controlType)
        {
            if (grid.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(grid.ItemsSource).Refresh();
            }
            isolateButton.IsChecked = SelectionLabels.IsIsolated(uidoc);
        }

        internal static void BindCategoriesAndSelection(UIDocument uidoc, DataGrid grid, LeftStripToggleButton isolateButton, ControlType controlType) => AddButtons(uidoc, grid, isolateButton, controlType);

        internal static void SaveSelectionToApplicationProfile(Document doc, Window owner, List<ElementId> elementIds, System.Action<SelectionInfo> created) =>
            SelectionLabels.CreateSelectionSet(doc, owner, elementIds, created);

        private static readonly string[] GridColumns = { "Category", "Family", "Type", "Element Id" };

        /// <summary>
        /// Writes the grid's rows, one line per element, to a file the user picks: CSV when csv is
        /// set, else an Excel workbook (the Google Drive choice saves the workbook too).
        /// </summary>
        internal static void ExportToExcel(UIDocument uidoc, DataGrid grid, bool csv, bool googleDrive)
        {
            var rows = grid.Items.OfType<CustomItem>().SelectMany(i => i.GetElementIds(false, false)
                .Select(id => new[] { i.ParentName, i.FamilyName, i.Name, id.Value.ToString() }));
            var dialog = new Microsoft.Win32.SaveFileDialog { FileName = uidoc.Document.Title, Filter = csv ? "CSV|*.csv" : "Excel|*.xlsx" };
            if (dialog.ShowDialog() == true)
            {
                AlneNex.One.OneFilter.ContainsFeature.ViewModels.ContainedElementLabels.Write(dialog.FileName, GridColumns, rows, csv);
            }
        }

        internal static void InitSelectionFamiliesExport(UIDocument uidoc, DataGrid grid, bool csv, bool googleDrive) => ExportToExcel(uidoc, grid, csv, googleDrive);

        internal static void ExportAsync(UIDocument uidoc, DataGrid grid, bool csv, bool googleDrive) => ExportToExcel(uidoc, grid, csv, googleDrive);
    }

    internal static class ParameterInfoCache
	{
        /// <summary>
        /// Unlike the lists, this starts as an empty dictionary, so lookups work before anything is
        /// stored. Assigning Cache swaps the whole map for every reader.
        /// </summary>
        private static Dictionary<long, ParameterInfo> _cache = new Dictionary<long, ParameterInfo>();

        internal static Dictionary<long, ParameterInfo> Cache
        {
            get => _cache;
            set => _cache = value;
        }
    }
}
