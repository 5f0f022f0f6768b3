/*
 * Shared state and helpers of the sheet manager's screen: the action lists of its combo boxes, the
 * filter panel that every sheet grid reads (search scope, sheet sets, trashed rows), the saved
 * panel settings, the Excel import request that runs in the document's context, and the names and
 * messages of the actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.UIBehaviours.Models;

namespace AlneNex.One.SheetGen
{
    /// <summary>
    /// Names of the sheet manager's actions and texts of its messages; each gives a text no file
    /// holds, so it returns its own name.
    /// </summary>
    public static class Utils
    {
        public static class CommandNames
        {
            public static string SensitiveSheetSave() => nameof(SensitiveSheetSave);
            public static string DuplicateMultiple() => nameof(DuplicateMultiple);
            public static string PlaceholderMulti() => nameof(PlaceholderMulti);
            public static string BrowseForDetail() => nameof(BrowseForDetail);
            public static string ManyViewsOnSheet() => nameof(ManyViewsOnSheet);
            public static string NewSheetSet() => nameof(NewSheetSet);
            public static string AddToSheetSet() => nameof(AddToSheetSet);
        }

        public static class Messages
        {
            public static string DeleteSheetsConfirmFormat() => nameof(DeleteSheetsConfirmFormat);
            public static string SelectedSheetsPlural() => nameof(SelectedSheetsPlural);
            public static string SelectedSheetSingular() => nameof(SelectedSheetSingular);
            public static string ErrorTitle() => nameof(ErrorTitle);
            public static string PrintManagerUnavailable() => nameof(PrintManagerUnavailable);
            public static string NoSheetSetsAvailable() => nameof(NoSheetSetsAvailable);
            public static string NoSheetsSelectedForSet() => nameof(NoSheetsSelectedForSet);
        }
    }

    /// <summary>
    /// The action lists of the sheet grid: each starts with the resting entry.
    /// </summary>
    public static class SheetsLower
    {
        public static IList<BatchAction> GetBatchActions() => new List<BatchAction>
        {
            new(Labels.Actions, true),
            new(Utils.CommandNames.SensitiveSheetSave()) { ActionLabel = Labels.DeleteChecked },
            new(Utils.CommandNames.DuplicateMultiple()) { ActionLabel = Labels.DuplicateChecked }
        };

        /// <summary>
        /// The edit list; the view manager's variant also offers several views on a sheet.
        /// </summary>
        public static IList<BatchAction> GetEditActions(bool forViews)
        {
            var actions = new List<BatchAction>
            {
                new(Labels.Edit, true),
                new(Utils.CommandNames.PlaceholderMulti()) { ActionLabel = Labels.SheetsFromPlaceholders },
                new(Utils.CommandNames.BrowseForDetail()) { ActionLabel = Labels.BrowseForDetail }
            };
            if (forViews)
                actions.Add(new BatchAction(Utils.CommandNames.ManyViewsOnSheet()) { ActionLabel = Labels.ManyViewsOnSheet });
            return actions;
        }

        public static IList<BatchAction> GetSaveSetOptions() => new List<BatchAction>
        {
            new(Labels.SheetSets, true),
            new(Utils.CommandNames.NewSheetSet()) { ActionLabel = Labels.NewSheetSet },
            new(Utils.CommandNames.AddToSheetSet()) { ActionLabel = Labels.AddToSheetSet }
        };
    }

    /// <summary>
    /// The filter panel shared by the sheet grids: what the search looks in, which sheet sets are
    /// ticked (after the two fixed entries), and whether unchanged hidden rows are shown.
    /// </summary>
    public class SheetsFilter : ModelBase
    {
        private bool _showToTrash = true;

        public static SheetsFilter Current { get; set; } = new();

        public string SearchScope { get; set; }

        /// <summary>
        /// The sheet set choices the search service reads from the document: the summary and none
        /// entries, then the document's sets.
        /// </summary>
        public ObservableCollection<ViewSheetSetInfo> ViewSheetSets => Services.SheetsSearchService.Instance.ViewSets;

        public bool ShowToTrash
        {
            get => _showToTrash;
            set => SetProperty(ref _showToTrash, value);
        }

        /// <summary>
        /// Refilters the sheet grid; its filter reads the search text and this panel.
        /// </summary>
        public void ApplyFilter(string searchText)
        {
            CollectionViewSource.GetDefaultView(SheetsRepository.Sheets)?.Refresh();
        }

        /// <summary>
        /// Ticks only the given set, then refilters.
        /// </summary>
        public void SelectSet(ViewSheetSetInfo set)
        {
            foreach (var entry in ViewSheetSets)
                entry.IsChecked = ReferenceEquals(entry, set) || entry.Name == set?.Name && entry.ViewSheetSet != null;
            ApplyFilter(null);
        }
    }

    /// <summary>
    /// The panel's saved settings: they are written to the settings file without the caller
    /// waiting.
    /// </summary>
    public static class PanelSettings
    {
        public static double PanelWidth { get; set; }

        public static Task SaveAsync() => Task.Run(() =>
        {
            var settings = Settings.Load(SettingsStorage.Current);
            settings.PanelWidth = PanelWidth;
            settings.Save(SettingsStorage.Current);
        });

        public static Task SavePanelWidthAsync() => SaveAsync();
    }

    /// <summary>
    /// Reading an Excel file changes the document, so the callback runs in Revit's context once
    /// the request is raised.
    /// </summary>
    public class ImportFileRequest
    {
        public Action<string> Callback { get; set; }

        public string FilePath { get; set; }

        public void Raise()
        {
            var callback = Callback;
            var path = FilePath;
            GenericExternalEventInfo.Raise(_ => callback?.Invoke(path));
        }
    }

    /// <summary>
    /// Set while the grid's selection is changed by code, so the change is not taken as the user's.
    /// </summary>
    public static class DisableSheetSelect
    {
        public static bool DesableSheetSelect { get; set; }
    }
}
