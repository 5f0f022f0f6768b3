/*
 * The rest of MainWindowViewModel: the edit actions of its action combo box, the sheet set tests
 * of the row filter, and the completion handlers of the three sheet set events, which update the
 * listed sets and tell the user the outcome.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// The search scope last copied from the shared filter.
        /// </summary>
        public string SearchScope { get; set; }

        /// <summary>
        /// The context menu offers a new sheet only on a sheet row.
        /// </summary>
        private static bool CanOpenNewSheetFromContext(object item) => item is SheetInfo;

        /// <summary>
        /// Sheets from several placeholders are made in the new sheet window's placeholder tab,
        /// which lists every placeholder; its Create hands the ticked ones back to this view model.
        /// </summary>
        private static void ApplyPlaceholderEditAction(MainWindowViewModel viewModel)
        {
            viewModel._createWindowsService.ShowNewSheetWindow(viewModel.SelectedSheet);
        }

        /// <summary>
        /// No window of this tool places detail views, so the user is told so.
        /// </summary>
        private static void ApplyBrowseForDetail(MainWindowViewModel viewModel)
        {
            ShowMessage.Show(Labels.ActionNotAvailable, viewModel.FindWindow(), 250d);
        }

        private static void ApplyManyViewsOnSheet(MainWindowViewModel viewModel)
        {
            ShowMessage.Show(Labels.ActionNotAvailable, viewModel.FindWindow(), 250d);
        }

        /// <summary>
        /// A sheet is in a set when the set's views hold the sheet's element; views deleted since
        /// the set was read are no longer in it.
        /// </summary>
        private static bool IsSheetInSet(ViewSheetSetInfo set, SheetInfo sheet) =>
            set.Items != null && set.Items.Any(item => item.Item is { IsValidObject: true } && item.Item.Id.Value == sheet.SheetId);

        private static bool IsMatchingSet(ViewSheetSet set, INewViewSheetSet dialog) => set.Name == dialog.NewName;

        private TaskFinishedWithReportsHandler CreateViewSheetSetFinishedHandler(CreateViewSheetSetEvent createEvent, ViewSheetSetting setting, INewViewSheetSet dialog, bool containsSchedules)
        {
            return reports =>
            {
                if (createEvent.Success)
                {
                    var created = new ViewSheetSetInfo(createEvent.Name, setting.CurrentViewSheetSet);
                    Sets.Add(created);
                    SheetsFilter.Current.ViewSheetSets?.Add(created);
                }
                ShowSetTaskResult(reports, containsSchedules, Labels.SheetSetSaved, Labels.SheetSetSchedulesInfo);
            };
        }

        private TaskFinishedWithReportsHandler UpdateViewSheetSetFinishedHandler(UpdateViewSheetSetEvent updateEvent, ViewSheetSetting setting, INewViewSheetSet dialog, bool containsSchedules)
        {
            return reports =>
            {
                if (updateEvent.Success && Sets.Any(a => a.Name == updateEvent.Name) && SheetsFilter.Current.ViewSheetSets.Any(a => a.Name == updateEvent.Name))
                    UpdateSetInfo(updateEvent.Name, setting);
                ShowSetTaskResult(reports, containsSchedules, Labels.SheetSetSaved, Labels.SheetSetSchedulesInfo);
            };
        }

        private TaskFinishedWithReportsHandler AddToViewSheetSetFinishedHandler(AddToViewSheetSetEvent addEvent, ViewSheetSetting setting, bool containsSchedules)
        {
            return reports =>
            {
                if (addEvent.Success && Sets.Any(a => a.Name == addEvent.Name) && SheetsFilter.Current.ViewSheetSets.Any(a => a.Name == addEvent.Name))
                    UpdateSetInfo(addEvent.Name, setting);
                ShowSetTaskResult(reports, containsSchedules, Labels.SheetSetSaved, Labels.SheetSetSchedulesInfo);
            };
        }
    }
}
