// Revit API stand-in (host program): the worksets of a document.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class WorksetTable : APIObject
    {
        private readonly List<Workset> worksets = new List<Workset>();
        private WorksetId active;
        private int nextId = 1;

        internal WorksetTable(Document document)
        {
            var first = AddWorkset("Workset1", WorksetKind.UserWorkset);
            first.IsDefaultWorkset = true;
            active = first.Id;
        }

        internal Workset AddWorkset(string name, WorksetKind kind)
        {
            if (!IsWorksetNameUnique(name)) throw new Exceptions.ArgumentException("The workset name is already in use.");
            var w = new Workset(new WorksetId(nextId++), name, kind);
            worksets.Add(w);
            return w;
        }

        internal IEnumerable<Workset> All => worksets;
        public Workset GetWorkset(WorksetId id) => worksets.FirstOrDefault(w => w.Id == id);
        public WorksetId GetActiveWorksetId() => active;
        public void SetActiveWorksetId(WorksetId worksetId) { active = worksetId; }
        public bool IsWorksetNameUnique(string name) => worksets.All(w => w.Name != name);
        public static void RenameWorkset(Document document, WorksetId worksetId, string name) => document.GetWorksetTable().GetWorkset(worksetId).Name = name;
    }
}
