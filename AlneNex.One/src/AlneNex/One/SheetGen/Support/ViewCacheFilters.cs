/*
 * The view manager's queries of the document: the views it lists, the view templates, and the
 * elements of a class.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Support;

internal static partial class ViewCacheFilters
{
    /// <summary>
    /// The views that are no template, no sheet and no browser.
    /// </summary>
    public static List<View> GetViews(Document document) =>
        GetElements<View>(document)
            .Where(v => !v.IsTemplate && v is not ViewSheet
                        && v.ViewType is not (ViewType.DrawingSheet or ViewType.ProjectBrowser or ViewType.SystemBrowser or ViewType.Internal or ViewType.Undefined))
            .ToList();

    public static List<View> GetViewTemplates(Document document) =>
        GetElements<View>(document).Where(v => v.IsTemplate).ToList();

    public static List<T> GetElements<T>(Document document) where T : Element =>
        new FilteredElementCollector(document).OfClass(typeof(T)).Cast<T>().ToList();
}
