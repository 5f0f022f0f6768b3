/*
 * Names as the project browser shows them: a sheet as "number - name", any other view by its name,
 * and the folder that holds the views which the organization puts in no folder.
 */
using Autodesk.Revit.DB;

namespace AlneNex.Revit.DataCollectors.Models;

internal static class ElementNamesUtils
{
  public static readonly FolderItemInfo DummyFolderInfo = new(ElementId.InvalidElementId, string.Empty);

  public static string GetViewName(View view) =>
    view is ViewSheet sheet ? $"{sheet.SheetNumber} - {sheet.Name}" : view.Name;
}
