// Revit API stand-in (host program): a model held in memory.
// How a test or program builds a model (the one way of this stand-in):
//   var doc = new Document("Project1");                       // or new Document("Family1", isFamilyDocument: true)
//   var wall = doc.Add(new Element { Name = "W1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
//   wall.AddParameter(new Parameter("Comments", StorageType.String, "text"));
//   wall.AddParameter(new Parameter(BuiltInParameter.ALL_MODEL_MARK, StorageType.String, "A1"));
// Document.Add gives the element its Id and UniqueId and ties it (and its parameters) to the document; the creation
// methods of the API (ViewSheet.Create, Document.Create.NewGroup, ...) call it too.
// Changes go through transactions as in Revit: Parameter.Set, FamilyManager.Set, Document.Delete, NewFamilyInstance and
// ElementTransformUtils outside a started Transaction throw ModificationOutsideTransactionException (Document.Add and the
// other creation methods don't, so a test can build its model first). RollBack (of a transaction, sub-transaction or
// group) undoes the parameter values set, the elements added, moved and deleted since its start.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Document : IDisposable
    {
        private readonly SortedDictionary<long, Element> elements = new SortedDictionary<long, Element>();
        private readonly Dictionary<string, Element> byUniqueId = new Dictionary<string, Element>();
        private readonly Stack<List<Action>> undoLogs = new Stack<List<Action>>();
        private long nextId = 1000;
        private Settings settings;
        private FamilyManager familyManager;
        private WorksetTable worksetTable;
        private Units units = new Units(UnitSystem.Imperial);

        public Document() : this("Project1") { }

        public Document(string title, bool isFamilyDocument = false)
        {
            Title = title;
            IsFamilyDocument = isFamilyDocument;
            Create = new Creation.Document(this);
            FamilyCreate = new Creation.FamilyItemFactory(this);
            ProjectInformation = Add(new ProjectInformation { Name = "Project Information" });
        }

        public string Title { get; set; }
        public string PathName { get; set; } = string.Empty;
        public bool IsFamilyDocument { get; }
        public bool IsWorkshared { get; set; }
        public bool IsLinked { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsModified { get; internal set; }
        public bool IsValidObject { get; private set; } = true;
        public bool IsModifiable => undoLogs.Count > 0 && OpenTransaction != null;
        public Application Application { get; set; }
        public View ActiveView { get; set; }
        public ProjectInformation ProjectInformation { get; }
        public Creation.Document Create { get; }
        public Creation.FamilyItemFactory FamilyCreate { get; }
        public Settings Settings => settings ??= new Settings(this);
        public FamilyManager FamilyManager => IsFamilyDocument ? familyManager ??= new FamilyManager(this) : null;
        public Family OwnerFamily { get; set; }
        public BindingMap ParameterBindings { get; } = new BindingMap();
        public PhaseArray Phases { get; } = new PhaseArray();
        public PrintManager PrintManager => new PrintManager(this);
        internal Transaction OpenTransaction { get; set; }
        internal int OpenGroups { get; set; }

        /// <summary>Stand-in helper: puts the element into this document (new Id and UniqueId) and returns it.</summary>
        public T Add<T>(T element) where T : Element
        {
            if (element.Document == this && elements.ContainsKey(element.Id.Value)) return element;
            var id = nextId++;
            element.Id = new ElementId(id);
            if (string.IsNullOrEmpty(element.UniqueId)) element.UniqueId = Guid.NewGuid().ToString() + "-" + id.ToString("x8");
            element.Document = this;
            elements[id] = element;
            byUniqueId[element.UniqueId] = element;
            IsModified = true;
            RecordUndo(() => Remove(element));
            return element;
        }

        /// <summary>All elements of the document in id order (what the collectors walk).</summary>
        public IEnumerable<Element> AllElements => elements.Values.ToList();

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.Value, out var e) ? e : null;
        public Element GetElement(string uniqueId) => uniqueId != null && byUniqueId.TryGetValue(uniqueId, out var e) ? e : null;
        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId elementId)
        {
            EnsureModifiable();
            var deleted = new List<ElementId>();
            var element = GetElement(elementId);
            if (element == null) throw new Exceptions.ArgumentException("The element does not exist in the document.");
            foreach (var dependent in elements.Values.Where(e => e.DependsOn(element)).ToList()) deleted.AddRange(Delete(dependent.Id));
            Remove(element);
            RecordUndo(() => Restore(element));
            deleted.Add(elementId);
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            var deleted = new List<ElementId>();
            foreach (var id in elementIds.ToList())
                if (GetElement(id) != null) deleted.AddRange(Delete(id));
            return deleted;
        }

        private void Remove(Element element)
        {
            elements.Remove(element.Id.Value);
            if (element.UniqueId != null) byUniqueId.Remove(element.UniqueId);
            element.IsDeleted = true;
            IsModified = true;
        }

        private void Restore(Element element)
        {
            elements[element.Id.Value] = element;
            byUniqueId[element.UniqueId] = element;
            element.IsDeleted = false;
        }

        public void Regenerate() { }
        public void AutoJoinElements() { }
        public Units GetUnits() => units;
        public void SetUnits(Units value) { units = value; }
        public WorksetTable GetWorksetTable() => worksetTable ??= new WorksetTable(this);
        public ElementId GetDefaultElementTypeId(ElementTypeGroup group) =>
            elements.Values.OfType<ElementType>().FirstOrDefault(t => t.TypeGroup == group)?.Id ?? ElementId.InvalidElementId;
        public ElementId GetDefaultFamilyTypeId(ElementId categoryId) =>
            elements.Values.OfType<FamilySymbol>().FirstOrDefault(t => t.Category?.Id == categoryId)?.Id ?? ElementId.InvalidElementId;

        /// <summary>Imports a DWG or DXF file as an ImportInstance named after the file; a missing file throws.</summary>
        public bool Import(string file, DWGImportOptions options, View view, out ElementId elementId)
        {
            EnsureModifiable();
            if (!System.IO.File.Exists(file)) throw new Exceptions.ArgumentException("The file does not exist.");
            elementId = Add(new ImportInstance { Name = System.IO.Path.GetFileName(file) }).Id;
            return true;
        }

        public bool Close() => Close(true);
        public bool Close(bool saveModified) { IsValidObject = false; return true; }
        public void Save() { IsModified = false; }
        public void Save(SaveOptions options) { IsModified = false; }
        public void SaveAs(string filepath) => SaveAs(filepath, new SaveAsOptions());
        /// <summary>Stand-in: writes a small file at the path (the document's title), as Revit writes the document there.</summary>
        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (System.IO.File.Exists(filepath) && !options.OverwriteExistingFile)
                throw new Exceptions.InvalidOperationException("The file already exists.");
            System.IO.File.WriteAllText(filepath, Title);
            PathName = filepath; Title = System.IO.Path.GetFileNameWithoutExtension(filepath); IsModified = false;
        }

        /// <summary>Opens a family for editing: a family document whose OwnerFamily is the family (kept between calls).</summary>
        public Document EditFamily(Family family)
        {
            if (family == null) throw new Exceptions.ArgumentNullException(nameof(family));
            return family.FamilyDocument ??= new Document(family.Name, true) { OwnerFamily = family, Application = Application };
        }

        public Family LoadFamily(Document targetDocument) => LoadFamily(targetDocument, null);
        public Family LoadFamily(Document targetDocument, IFamilyLoadOptions options)
        {
            var family = targetDocument.AllElements.OfType<Family>().FirstOrDefault(f => f.Name == Title) ?? targetDocument.Add(new Family { Name = Title });
            return family;
        }
        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);
        public bool LoadFamily(string filename, IFamilyLoadOptions options, out Family family)
        {
            var name = System.IO.Path.GetFileNameWithoutExtension(filename);
            family = AllElements.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null) return false;
            family = Add(new Family { Name = name });
            return true;
        }
        public bool LoadFamily(string filename) => LoadFamily(filename, out _);

        public ICollection<ElementId> GetEntitySchemaGuids() => new List<ElementId>();

        // Transactions: each open transaction or group keeps the undo actions of what changed since its start.
        internal void PushUndoLog() => undoLogs.Push(new List<Action>());
        internal void CommitUndoLog()
        {
            var log = undoLogs.Pop();
            if (undoLogs.Count > 0) undoLogs.Peek().AddRange(log);
        }
        internal void RollBackUndoLog()
        {
            var log = undoLogs.Pop();
            for (int i = log.Count - 1; i >= 0; i--) log[i]();
        }
        internal void RecordUndo(Action undo)
        {
            if (undoLogs.Count > 0) undoLogs.Peek().Add(undo);
        }
        internal void EnsureModifiable()
        {
            if (OpenTransaction == null)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
        }

        public bool Equals(Document other) => ReferenceEquals(this, other);
        public void Dispose() { }
    }
}
