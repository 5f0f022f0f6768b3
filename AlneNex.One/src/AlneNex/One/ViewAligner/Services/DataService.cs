/*
 * Reads the views placed on sheets of the active document: one ViewInfo per viewport, with the
 * view's name and type and the sheet's number and name, ordered by sheet number, then view name.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.ViewAligner.Data.Models;

namespace AlneNex.One.ViewAligner.Services;

public class DataService(DocumentContext context)
{
    public DocumentContext Context { get; } = context;

    public List<ViewInfo> GetPlacedViews()
    {
        var document = Context.Document;
        return new FilteredElementCollector(document)
            .OfClass(typeof(Viewport))
            .Cast<Viewport>()
            .Select(viewport => (viewport, view: document.GetElement(viewport.ViewId) as View, sheet: document.GetElement(viewport.SheetId) as ViewSheet))
            .Where(placed => placed.view != null && placed.sheet != null)
            .Select(placed => new ViewInfo
            {
                Id = placed.viewport.Id.Value,
                ViewId = placed.view.Id.Value,
                Name = placed.view.Name,
                UniqueId = placed.view.UniqueId,
                ViewType = placed.view.ViewType.ToString(),
                SheetNumber = placed.sheet.SheetNumber,
                SheetName = placed.sheet.Name,
            })
            .OrderBy(v => v.SheetNumber)
            .ThenBy(v => v.Name)
            .ToList();
    }
}
