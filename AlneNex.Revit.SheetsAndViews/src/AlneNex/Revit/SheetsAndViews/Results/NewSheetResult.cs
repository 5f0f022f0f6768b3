/*
 * Records a created sheet's id, name and number. Two results are equal when all three match, with
 * names and numbers compared by ordinal string equality, and the hash combines the same three
 * values so equal results hash alike.
 */
using System;
namespace AlneNex.Revit.SheetsAndViews.Results;

public sealed class NewSheetResult : IEquatable<NewSheetResult>
{
    internal NewSheetResult(long sheetId, string sheetName, string sheetNumber)
    {
        SheetId = sheetId;
        SheetName = sheetName;
        SheetNumber = sheetNumber;
    }

    public long SheetId { get; }

    public string SheetName { get; }

    public string SheetNumber { get; }

    public bool Equals(NewSheetResult other)
    {
        return other is not null
               && other.SheetId == SheetId
               && other.SheetName == SheetName
               && other.SheetNumber == SheetNumber;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as NewSheetResult);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(SheetId, SheetName, SheetNumber);
    }
}
