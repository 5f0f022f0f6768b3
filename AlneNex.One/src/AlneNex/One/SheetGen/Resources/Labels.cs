/*
 * Texts of the sheet manager's reports and messages, read from Labels.resx.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.SheetGen
{
    internal static class Labels
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("AlneNex.One.SheetGen.Labels", typeof(Labels).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string NotAvailable => ResourceManager.GetString(nameof(NotAvailable), Culture);

        internal static string NotDefined => ResourceManager.GetString(nameof(NotDefined), Culture);

        internal static string UnhandledExceptionMessage => ResourceManager.GetString(nameof(UnhandledExceptionMessage), Culture);

        internal static string RevisionsAddRemoveConfirmation => ResourceManager.GetString(nameof(RevisionsAddRemoveConfirmation), Culture);

        internal static string ViewName => ResourceManager.GetString(nameof(ViewName), Culture);

        internal static string Warning => ResourceManager.GetString(nameof(Warning), Culture);

        internal static string Actions => ResourceManager.GetString(nameof(Actions), Culture);

        internal static string CreateChecked => ResourceManager.GetString(nameof(CreateChecked), Culture);

        internal static string DeleteChecked => ResourceManager.GetString(nameof(DeleteChecked), Culture);

        internal static string Rename => ResourceManager.GetString(nameof(Rename), Culture);

        internal static string BuildNumber => ResourceManager.GetString(nameof(BuildNumber), Culture);

        internal static string BuildName => ResourceManager.GetString(nameof(BuildName), Culture);

        internal static string Excel => ResourceManager.GetString(nameof(Excel), Culture);

        internal static string Import => ResourceManager.GetString(nameof(Import), Culture);

        internal static string Export => ResourceManager.GetString(nameof(Export), Culture);

        internal static string InvalidSeparator => ResourceManager.GetString(nameof(InvalidSeparator), Culture);

        internal static string Status_Format => ResourceManager.GetString(nameof(Status_Format), Culture);

        internal static string ActionNotAvailable => ResourceManager.GetString(nameof(ActionNotAvailable), Culture);

        internal static string SheetSetSaved => ResourceManager.GetString(nameof(SheetSetSaved), Culture);

        internal static string SheetSetSchedulesInfo => ResourceManager.GetString(nameof(SheetSetSchedulesInfo), Culture);

        internal static string No_Sheets_Selected_Build => ResourceManager.GetString(nameof(No_Sheets_Selected_Build), Culture);

        internal static string No_Sheets_Selected_Rename => ResourceManager.GetString(nameof(No_Sheets_Selected_Rename), Culture);

        internal static string No_Sheets_Selected_Apply => ResourceManager.GetString(nameof(No_Sheets_Selected_Apply), Culture);

        internal static string Export_Sheets_Needed => ResourceManager.GetString(nameof(Export_Sheets_Needed), Culture);

        internal static string SheetGenSheetsListIsEmpty => ResourceManager.GetString(nameof(SheetGenSheetsListIsEmpty), Culture);

        internal static string LandmarkNone => ResourceManager.GetString(nameof(LandmarkNone), Culture);

        internal static string LandmarkCountOfSelected => ResourceManager.GetString(nameof(LandmarkCountOfSelected), Culture);

        internal static string LandmarkChooseSheets => ResourceManager.GetString(nameof(LandmarkChooseSheets), Culture);

        internal static string MORE_THAN_10_SHEETS => ResourceManager.GetString(nameof(MORE_THAN_10_SHEETS), Culture);

        internal static string NothingToClear => ResourceManager.GetString(nameof(NothingToClear), Culture);

        internal static string DuplicateChecked => ResourceManager.GetString(nameof(DuplicateChecked), Culture);

        internal static string Edit => ResourceManager.GetString(nameof(Edit), Culture);

        internal static string SheetsFromPlaceholders => ResourceManager.GetString(nameof(SheetsFromPlaceholders), Culture);

        internal static string BrowseForDetail => ResourceManager.GetString(nameof(BrowseForDetail), Culture);

        internal static string ManyViewsOnSheet => ResourceManager.GetString(nameof(ManyViewsOnSheet), Culture);

        internal static string SheetSets => ResourceManager.GetString(nameof(SheetSets), Culture);

        internal static string NewSheetSet => ResourceManager.GetString(nameof(NewSheetSet), Culture);

        internal static string AddToSheetSet => ResourceManager.GetString(nameof(AddToSheetSet), Culture);

        internal static string AllSheetSets => ResourceManager.GetString(nameof(AllSheetSets), Culture);

        internal static string NoSelectedOption => ResourceManager.GetString(nameof(NoSelectedOption), Culture);

        internal static string Save => ResourceManager.GetString(nameof(Save), Culture);

        internal static string Update => ResourceManager.GetString(nameof(Update), Culture);

        internal static string TextBoxProfileConrols_ValidationEmpty => ResourceManager.GetString(nameof(TextBoxProfileConrols_ValidationEmpty), Culture);

        internal static string TextBoxProfileConrols_ValidationWarning => ResourceManager.GetString(nameof(TextBoxProfileConrols_ValidationWarning), Culture);

        internal static string ExportFinished => ResourceManager.GetString(nameof(ExportFinished), Culture);

        internal static string PageRenamingContextNumberHeader => ResourceManager.GetString(nameof(PageRenamingContextNumberHeader), Culture);

        internal static string NewSheetsBuilder => ResourceManager.GetString(nameof(NewSheetsBuilder), Culture);

        internal static string NoYBuilderAsText => ResourceManager.GetString(nameof(NoYBuilderAsText), Culture);

        internal static string PrefixBuilderAsText => ResourceManager.GetString(nameof(PrefixBuilderAsText), Culture);

        internal static string DuplicateSheets => ResourceManager.GetString(nameof(DuplicateSheets), Culture);

        internal static string DuplicateViews => ResourceManager.GetString(nameof(DuplicateViews), Culture);

        internal static string NumberOfCopies => ResourceManager.GetString(nameof(NumberOfCopies), Culture);

        internal static string PopulateViews => ResourceManager.GetString(nameof(PopulateViews), Culture);

        internal static string KeepLegends => ResourceManager.GetString(nameof(KeepLegends), Culture);

        internal static string KeepSchedules => ResourceManager.GetString(nameof(KeepSchedules), Culture);

        internal static string Ok => ResourceManager.GetString(nameof(Ok), Culture);

        internal static string Cancel => ResourceManager.GetString(nameof(Cancel), Culture);
    }
}
