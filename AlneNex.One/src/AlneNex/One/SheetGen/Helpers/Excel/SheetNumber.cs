/*
 * Turns spreadsheet rows into SheetNumber records and then narrows a list of them against a second
 * worksheet. ReadSheetNumbers treats row 1 as a header and reads columns 1 to 4 of each later row.
 * ReconcileSheetNumbers then looks up each entry's Id among the second sheet's column 1 values. On
 * a match it replaces the Id with that row's column 3 value; entries with no match are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XlsIO;

namespace AlneNex.One.SheetGen.Helpers.Excel;

public class SheetNumber
{
    private bool _isSheetId;
    private bool _isAssemblySheet;
    private string _number = "";
    private string _id = "";

    public SheetNumber()
    {
    }
    public SheetNumber(IWorksheet sheet, int row)
    {
        Number = WorksheetExtension.GetCellString(sheet, row, 1);
        Id = WorksheetExtension.GetCellString(sheet, row, 2);
        // A flag column counts as true only when its text is TRUE in any letter case, so blank or
        // other text gives false.
        IsSheetId = WorksheetExtension.GetCellString(sheet, row, 3).ToUpper() == "TRUE";
        IsAssemblySheet = WorksheetExtension.GetCellString(sheet, row, 4).ToUpper() == "TRUE";
    }

    internal static List<SheetNumber> ReadSheetNumbers(IWorksheet worksheet)
    {
        var SheetNumbers = new List<SheetNumber>();
        for (var i = 2; i <= worksheet.Rows.Count(); i++)
        {
            var sn = new SheetNumber();

            sn.Number = WorksheetExtension.GetCellString(worksheet, i, 1);
            sn.Id = WorksheetExtension.GetCellString(worksheet, i, 2);
            sn.IsSheetId = WorksheetExtension.GetCellString(worksheet, i, 3).ToUpper() == "TRUE";
            sn.IsAssemblySheet = WorksheetExtension.GetCellString(worksheet, i, 4).ToUpper() == "TRUE";

            SheetNumbers.Add(sn);
        } //sheet number list

        return SheetNumbers;
    }

    public string Number
    {
        get { return _number; }
        set { _number = value; }
    }
    public string Id
    {
        get { return _id; }
        set { _id = value; }
    }
    public bool IsSheetId
    {
        get { return _isSheetId; }
        set { _isSheetId = value; }
    }
    public bool IsAssemblySheet
    {
        get { return _isAssemblySheet; }
        set { _isAssemblySheet = value; }
    }

    // If key/value pair exists then update list.
    // else remove it from the list.
    internal static void ReconcileSheetNumbers(IWorksheet workSheet, List<SheetNumber> finalSheetNumberlist, ref int LastRow)
    {
        // A first cell of Id makes the method return with both the list and LastRow left
        // untouched.
        if (workSheet.GetCellString(1, 1) == "Id")
        {
            return;
        }

        LastRow = 2;
        var csvSheetNumberList = new List<SheetNumber>();

        for (var i = 2; i <= workSheet.Rows.Count(); i++)
        {
            var csvSheetNumber = new SheetNumber();

            csvSheetNumber.Number = WorksheetExtension.GetCellString(workSheet, i, 1);
            csvSheetNumber.Id = WorksheetExtension.GetCellString(workSheet, i, 3);

            csvSheetNumberList.Add(csvSheetNumber);
        } //sheet number list

        // Iterates a snapshot copy so that entries can be removed from the real list inside the
        // loop. For example, an entry with Id A-101 whose matching column 1 row holds X in column
        // 3 ends with Id X.
        foreach (var finalSheetNumber in finalSheetNumberlist.ToList())
        {
            var result = csvSheetNumberList.FirstOrDefault(sn => sn.Number == finalSheetNumber.Id);
            if (result is not null)
            {
                finalSheetNumber.Id = result.Id;
            }
            else
            {
                finalSheetNumberlist.Remove(finalSheetNumber);
            }
        }

    }
}
