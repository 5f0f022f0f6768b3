/*
 * Looks up the sheets and views the sheet manager works on by their element id.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen.Services;

public class SheetAndViewCreationHelper
{
    /// <summary>
    /// The sheet with this id, or null when the id names no sheet.
    /// </summary>
    public static Element GetExisitingViewSheetById(Document doc, long id)
    {
        return doc.GetElement(new ElementId(id)) as ViewSheet;
    }
}
