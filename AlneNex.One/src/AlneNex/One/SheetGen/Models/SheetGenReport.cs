/*
 * Base for the sheet generator reports: writing row 1 also creates the headers. Subclasses
 * override both methods and call the base first.
 */
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using Syncfusion.XlsIO;

namespace AlneNex.One.SheetGen.Models;
public class SheetGenReport : Report
{
    public virtual void SetValuesOnExcel(IWorksheet worksheet, int row)
    {
        if (row == 1) CreateHeaders(worksheet);
    }

    protected virtual void CreateHeaders(IWorksheet worksheet)
    {
    }
}
