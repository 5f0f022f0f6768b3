// Revit API stand-in (host program): finds the worksets of a document.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredWorksetCollector : IEnumerable<Workset>
    {
        private readonly Document document;
        private WorksetKind? kind;
        public FilteredWorksetCollector(Document document) { this.document = document; }
        public FilteredWorksetCollector OfKind(WorksetKind worksetKind) { kind = worksetKind; return this; }
        public IList<Workset> ToWorksets() => this.ToList();
        public ICollection<WorksetId> ToWorksetIds() => this.Select(w => w.Id).ToList();
        public Workset FirstWorkset() => this.FirstOrDefault();
        public IEnumerator<Workset> GetEnumerator() =>
            document.GetWorksetTable().All.Where(w => kind == null || w.Kind == kind).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
