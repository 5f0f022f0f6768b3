/*
 * Holds a sheet id and a title block id; unlike the other results it keeps reference equality.
 */
namespace AlneNex.Revit.SheetsAndViews.Results;

public class ChangeTitleBlockResult
{
    private readonly long sheetId;

    private readonly long titleBlockId;

    internal ChangeTitleBlockResult(long sheetId, long titleBlockId)
    {
        this.sheetId = sheetId;
        this.titleBlockId = titleBlockId;
    }

    public long SheetId => sheetId;

    public long TitleBlockId => titleBlockId;
}
