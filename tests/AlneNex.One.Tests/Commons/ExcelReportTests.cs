using AlneNex.One.Commons.Models;
using ClosedXML.Excel;
using Xunit;
using Range = AlneNex.One.Commons.Models.Range;

namespace AlneNex.One.Tests.Commons;

public class ExcelReportTests
{
    [Fact]
    public void A_report_written_to_a_workbook_reads_back_with_its_header_style_merges_and_filter()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory("AlneNexExcel").FullName, "Report.xlsx");
        var workbook = new Workbook(path);
        var issues = new Worksheet("Issues") { AutoFilter = true, AutofitColumns = true };
        var notes = new Worksheet("Notes");
        workbook.Worksheets.Add(issues);
        workbook.Worksheets.Add(notes);
        issues.Cells.Add(new Range { RowIndex = 1, ColumnIndex = 1, Value = "Element Id", StyleName = SyncfusionBaseStyle.HeaderStyleName });
        issues.Cells.Add(new Range { RowIndex = 1, ColumnIndex = 2, Value = "Message", StyleName = SyncfusionBaseStyle.HeaderStyleName });
        issues.Cells.Add(new Range { RowIndex = 2, ColumnIndex = 1, Value = "1234" });
        issues.Cells.Add(new Range { RowIndex = 2, ColumnIndex = 2, Value = "Wall is not joined" });
        notes.Cells.Add(new Range { RowIndex = 1, ColumnIndex = 1, Value = "Read me" });
        notes.Cells.Add(new Range { RowIndex = 2, ColumnIndex = 1, Hyperlink = new ExcelHyperlink { Address = "https://example.org/help", TextToDisplay = "Help" } });
        notes.MergeCells.Add(new MergeRange(1, 1, 1, 3));

        var exporter = new SyncfusionExcel(workbook);
        exporter.Export();

        Assert.True(exporter.IsSuccess);
        using var book = new XLWorkbook(path);
        var sheet = book.Worksheet("Issues");
        Assert.Equal(new[] { "Element Id", "Message", "1234", "Wall is not joined" },
            new[] { sheet.Cell(1, 1), sheet.Cell(1, 2), sheet.Cell(2, 1), sheet.Cell(2, 2) }.Select(c => c.GetString()));
        Assert.True(sheet.Cell(1, 1).Style.Font.Bold);
        Assert.Equal(XLColor.FromArgb(229, 175, 66), sheet.Cell(1, 2).Style.Fill.BackgroundColor);
        Assert.False(sheet.Cell(2, 1).Style.Font.Bold);
        Assert.Equal("A1:B2", sheet.AutoFilter.Range.RangeAddress.ToString());
        var second = book.Worksheet("Notes");
        Assert.Equal("A1:C1", second.Cell(1, 1).MergedRange().RangeAddress.ToString());
        Assert.Equal("https://example.org/help", second.Cell(2, 1).GetHyperlink().ExternalAddress.ToString());
    }
}
