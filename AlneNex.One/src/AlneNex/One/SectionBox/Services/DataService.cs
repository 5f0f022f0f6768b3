/*
 * Reads document data for the section box dialog through a replaceable DocumentContext. It lists
 * non-template 3D views as id and name pairs sorted by name, returns the document's unit symbol,
 * and reports the active view's name. Every method reads Context when it is called, so assigning a
 * new context redirects later queries.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.SectionBox.Interfaces;
using AlneNex.One.SectionBox.Models;
using AlneNex.One.SectionBox.Operations;
using System.Collections.ObjectModel;
using System.Linq;

namespace AlneNex.One.SectionBox.Services;

public class DataService : IDataService
{
    #region Properties

    private DocumentContext _context;
    #endregion Properties

    #region Constructor

    public DataService(DocumentContext context)
    {
        Context = context;
    }

    #endregion Constructor

    #region IDataService

    public DocumentContext Context
    {
        get => _context;
        set => _context = value;
    }

    public ObservableCollection<ViewInfo> GetViews()
    {
        // View templates are also View3D elements, so they are filtered out to keep only real
        // views.
        var views3d = new FilteredElementCollector(Context.Document)
            .OfClass(typeof(View3D))
            .Cast<View3D>()
            .Where(x => !x.IsTemplate);

        var sortedViews = new ObservableCollection<ViewInfo>(views3d
            .Select(view => new ViewInfo()
            {
                Id = view.Id.Value,
                Name = view.Name,
            })
            .OrderBy(x => x.Name));

        return sortedViews;
    }

    public string GetUnitSymbol()
    {
        return Context.Document.GetUnitSymbol();
    }

    public string GetActiveViewName()
    {
        // Returns an empty string rather than null when there is no UI document or no active view.
        return Context.ActiveUIDocument?.ActiveView?.Name ?? string.Empty;
    }

    public bool IsActiveView3D()
    {
        return Context.ActiveUIDocument?.ActiveView?.ViewType == ViewType.ThreeD;
    }
    #endregion IDataService
}
