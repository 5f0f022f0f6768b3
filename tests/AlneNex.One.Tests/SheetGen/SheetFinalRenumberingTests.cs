using AlneNex.One.Commons.Logs;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Support;
using Xunit;

namespace AlneNex.One.Tests.SheetGen;

/// <summary>
/// The sheet numbers the sheet manager's rows ask for, written onto a document holding A101, A102 and A103.
/// </summary>
[Collection(RevitSession.Name)]
public class SheetFinalRenumberingTests
{
    private readonly Document doc = new();

    public SheetFinalRenumberingTests()
    {
        using (var transaction = new Transaction(doc, "sheets"))
        {
            transaction.Start();
            foreach (var number in new[] { "A101", "A102", "A103" })
                ViewSheet.Create(doc, ElementId.InvalidElementId).SheetNumber = number;
            transaction.Commit();
        }
        SheetsRepository.Load(doc);
    }

    /// <summary>Rows A101, A102 and A103 (in that order) asking for the given numbers.</summary>
    private List<FailedSheetReport> Apply(params string[] targets)
    {
        var rows = SheetsRepository.Sheets.OrderBy(s => s.SheetNumber).ToList();
        for (int i = 0; i < targets.Length; i++)
            rows[i].SheetNumber = targets[i];
        var reports = new List<FailedSheetReport>();
        new SheetFinalRenumberingService(new Logger("AlneNexOne", "SheetGen")).ApplySheetNumbers(doc, rows, reports);
        return reports;
    }

    private string[] Numbers() => new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().Select(s => s.SheetNumber).ToArray();

    [Fact]
    public void Sheets_swapping_numbers_in_a_cycle_go_through_a_temporary_number()
    {
        var reports = Apply("A102", "A103", "A101");

        Assert.Empty(reports);
        Assert.Equal(["A102", "A103", "A101"], Numbers());
    }

    [Fact]
    public void Two_rows_asking_for_one_number_are_refused_and_so_is_a_row_whose_target_then_stays_taken()
    {
        var reports = Apply("A103", "A104", "A104");

        Assert.Equal(["A104", "A104", "A103"], reports.Select(r => r.SheetNumber));
        Assert.Equal(["A101", "A102", "A103"], Numbers());
    }
}
