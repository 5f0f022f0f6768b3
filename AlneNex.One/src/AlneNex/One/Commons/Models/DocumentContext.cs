/*
 * Wraps a Revit UIApplication; the active UI document and its Document are read anew on every
 * access, so they follow whichever document is active.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons.Models;

public class DocumentContext(UIApplication application)
{
    public UIApplication Application { get; set; } = application;
    public UIDocument ActiveUIDocument => Application.ActiveUIDocument;

    public Document Document => ActiveUIDocument.Document;
}
