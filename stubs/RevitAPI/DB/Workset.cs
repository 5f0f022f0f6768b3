// Revit API stand-in (host program): a workset of a workshared document.
namespace Autodesk.Revit.DB
{
    public class Workset : WorksetPreview
    {
        internal Workset(WorksetId id, string name, WorksetKind kind) : base(id, name) { Kind = kind; }
        public WorksetKind Kind { get; }
        public bool IsOpen { get; set; } = true;
        public bool IsEditable { get; set; } = true;
        public bool IsVisibleByDefault { get; set; } = true;
        public string Owner { get; set; } = string.Empty;

        public static Workset Create(Document document, string name) => document.GetWorksetTable().AddWorkset(name, WorksetKind.UserWorkset);
        public static bool IsWorksetNameUnique(Document document, string name) => document.GetWorksetTable().IsWorksetNameUnique(name);
    }

    public class WorksetPreview : APIObject
    {
        internal WorksetPreview(WorksetId id, string name) { Id = id; Name = name; UniqueId = System.Guid.NewGuid(); }
        public WorksetId Id { get; }
        public string Name { get; internal set; }
        public System.Guid UniqueId { get; }
        public bool IsDefaultWorkset { get; internal set; }
    }
}
