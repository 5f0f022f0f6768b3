/*
 * The sheet rows of the open document that the sheet manager works on, read once per window from
 * the document's sheets (with the document's revisions the sheet holds) and then changed by the
 * user until they are applied.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen;

public static class SheetsRepository
{
    public static List<SheetInfo> Sheets { get; private set; } = new();

    /// <summary>
    /// Reads a row for every sheet of the document that is not a placeholder, numbered and named as
    /// the document holds them.
    /// </summary>
    public static void Load(Document document)
    {
        Sheets = new FilteredElementCollector(document)
            .OfClass(typeof(ViewSheet))
            .Cast<ViewSheet>()
            .Where(sheet => !sheet.IsPlaceholder)
            .Select(ToSheetInfo)
            .ToList();
    }

    public static SheetInfo ToSheetInfo(ViewSheet sheet)
    {
        var info = new SheetInfo
        {
            SheetId = sheet.Id.Value,
            SheetNumber = sheet.SheetNumber,
            Name = sheet.Name,
            UpdateState = UpdateStates.Updated
        };
        info.AcceptChanges();
        // Every revision of the document, ticked where the sheet holds it; a tick marks the row
        // changed, so Apply assigns the ticked ones.
        var held = sheet.GetAdditionalRevisionIds();
        foreach (var id in Revision.GetAllRevisionIds(sheet.Document))
        {
            var revision = new RevisionParameter { Name = sheet.Document.GetElement(id).Name, RevisionId = id.Value, IsSelected = held.Contains(id) };
            revision.PropertyChanged += (_, _) =>
            {
                if (info.UpdateState == UpdateStates.Updated)
                    info.UpdateState = UpdateStates.Modified;
            };
            info.RevisionInfo.SelectedRevisions.Add(revision);
        }
        return info;
    }
}
