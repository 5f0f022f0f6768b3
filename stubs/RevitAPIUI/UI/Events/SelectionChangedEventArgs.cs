// Revit API stand-in (host program): the user's selection changed.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class SelectionChangedEventArgs : Autodesk.Revit.DB.Events.RevitAPIPostEventArgs
    {
        private readonly ISet<ElementId> ids;
        public SelectionChangedEventArgs(Document document, ICollection<ElementId> selectedIds) { document0 = document; ids = new HashSet<ElementId>(selectedIds); }
        private readonly Document document0;
        public Document GetDocument() => document0;
        public ISet<ElementId> GetSelectedElements() => new HashSet<ElementId>(ids);
    }
}
