/*
 * Creates an empty placeholder sheet in the document, names and numbers it from the model, and
 * copies its parameters. The new element id is written back as both Id and OriginalId.
 */
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;

namespace Support;

internal class PlaceholderSheetCreator : SheetCreatorBase<PlaceholderSheet>, IEmptySheetFactory, ISheetFactory<PlaceholderSheet>
{

    public PlaceholderSheetCreator(Autodesk.Revit.DB.Document document)
        : base(document) { }

    public override SheetCreationResult<PlaceholderSheet> Create(PlaceholderSheet sheet)
    {
        SheetCreationResult<PlaceholderSheet> result = new SheetCreationResult<PlaceholderSheet>(sheet);

        Autodesk.Revit.DB.ViewSheet sheetEl = Autodesk.Revit.DB.ViewSheet.CreatePlaceholder(_document);
        // When Revit returns no sheet, the result carries the invalid element id and the model is
        // left unchanged.
        result.CreatedSheetId = sheetEl is null ? Autodesk.Revit.DB.ElementId.InvalidElementId : sheetEl.Id;
        if (sheetEl is null)
        {
            return result;
        }

        sheetEl.Name = sheet.Name;
        sheetEl.SheetNumber = sheet.SheetNumber;

        this.SetSheetParameters(sheet, sheetEl);

        sheet.Name = sheet.OriginalName = sheetEl.Name;
        sheet.UpdateState = UpdateStates.Updated;
        sheet.SheetId = sheet.OriginalId = sheetEl.Id.Value;
        return result;
    }
}
