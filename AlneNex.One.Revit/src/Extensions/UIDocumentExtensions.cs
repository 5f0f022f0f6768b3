/*
 * The short ways from one UI object to another that the tools' commands and handlers call
 * (written from their callers): the active UI document of an application, the application of a
 * UI document, and the document behind a UI document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Revit.Extensions;

public static class UIDocumentExtensions
{
    public static UIDocument GetUiDocument(this UIApplication uiApp) => uiApp.ActiveUIDocument;

    public static UIApplication GetUiApplication(this UIDocument uiDoc) => uiDoc.Application;

    public static Document GetDocument(this UIDocument uiDoc) => uiDoc.Document;
}
