// Revit API stand-in (host program): an element of a document.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Element : IDisposable
    {
        private List<Parameter> parameters = new List<Parameter>();
        private Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();
        private string name = string.Empty;

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; set; }
        public Document Document { get; internal set; }
        public virtual string Name { get => name; set => name = value ?? string.Empty; }
        public Category Category { get; set; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public ElementId AssemblyInstanceId { get; set; } = ElementId.InvalidElementId;
        public ElementId CreatedPhaseId { get; set; } = ElementId.InvalidElementId;
        public ElementId DemolishedPhaseId { get; set; } = ElementId.InvalidElementId;
        public WorksetId WorksetId { get; set; } = WorksetId.InvalidWorksetId;
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public Location Location { get; set; }
        public bool Pinned { get; set; }
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;
        public bool IsValidObject => !IsDeleted;
        internal bool IsDeleted { get; set; }

        /// <summary>Stand-in: the element's box in model space (what get_BoundingBox returns); null when it has none.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }
        /// <summary>Stand-in: the element's geometry (what get_Geometry returns).</summary>
        public List<GeometryObject> Geometry { get; } = new List<GeometryObject>();

        /// <summary>Stand-in helper: gives the element a parameter (replacing one of the same name) and returns it.</summary>
        public Parameter AddParameter(Parameter parameter)
        {
            parameters.RemoveAll(p => SameParameter(p, parameter));
            parameter.Element = this;
            parameters.Add(parameter);
            return parameter;
        }

        // One parameter per built-in parameter, per shared GUID, and per name among the others.
        private static bool SameParameter(Parameter a, Parameter b)
        {
            var ba = (a.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
            var bb = (b.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
            if (ba != BuiltInParameter.INVALID || bb != BuiltInParameter.INVALID) return ba == bb;
            if (a.IsShared || b.IsShared) return a.GUID == b.GUID;
            return a.Definition.Name == b.Definition.Name;
        }

        internal virtual bool DependsOn(Element element) => OwnerViewId != ElementId.InvalidElementId && element.Id == OwnerViewId;

        public ParameterSet Parameters { get { var set = new ParameterSet(); foreach (var p in parameters) set.Insert(p); return set; } }
        public ParameterMap ParametersMap { get { var map = new ParameterMap(); foreach (var p in parameters) if (!map.Contains(p.Definition.Name)) map.Insert(p.Definition.Name, p); return map; } }
        public IList<Parameter> GetOrderedParameters() => parameters.ToList();
        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);
        public IList<Parameter> GetParameters(string name) => parameters.Where(p => p.Definition.Name == name).ToList();
        public Parameter get_Parameter(BuiltInParameter parameterId) => parameters.FirstOrDefault(p => p.Definition is InternalDefinition d && d.BuiltInParameter == parameterId && parameterId != BuiltInParameter.INVALID);
        public Parameter get_Parameter(Guid guid) => parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
        public Parameter get_Parameter(Definition definition) => definition == null ? null : parameters.FirstOrDefault(p => p.Definition == definition) ?? parameters.FirstOrDefault(p => p.Definition.Name == definition.Name);
        public Parameter GetParameter(ForgeTypeId parameterTypeId) => parameters.FirstOrDefault(p => p.Definition is InternalDefinition d && parameterTypeId != null && d.BuiltInParameter.ToString() == parameterTypeId.TypeId);

        public ElementId GetTypeId() => TypeId;
        public virtual ElementId ChangeTypeId(ElementId typeId)
        {
            var old = TypeId;
            TypeId = typeId;
            Document?.RecordUndo(() => TypeId = old);
            return typeId;
        }
        public bool IsValidType(ElementId typeId) => Document?.GetElement(typeId) is ElementType;
        public ICollection<ElementId> GetValidTypes() => Document == null ? new List<ElementId>() :
            Document.AllElements.OfType<ElementType>().Where(t => t.Category?.Id == Category?.Id).Select(t => t.Id).ToList();

        public BoundingBoxXYZ get_BoundingBox(View view) => BoundingBox;
        public GeometryElement get_Geometry(Options options) => Geometry.Count == 0 ? null : new GeometryElement(Geometry);
        public bool CanBeHidden(View view) => !ViewSpecific || view?.Id == OwnerViewId;
        public bool IsHidden(View view) => view != null && view.IsElementHidden(Id);
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials) => new List<ElementId>();
        public ICollection<ElementId> GetDependentElements(ElementFilter filter) =>
            Document == null ? new List<ElementId>() : Document.AllElements.Where(e => e != this && e.DependsOn(this) && (filter == null || filter.PassesElement(e))).Select(e => e.Id).ToList();
        public ICollection<ElementId> GetMonitoredLinkElementIds() => new List<ElementId>();

        public Entity GetEntity(Schema schema) => schema != null && entities.TryGetValue(schema.GUID, out var e) ? new Entity(e) : new Entity();
        public void SetEntity(Entity entity)
        {
            if (entity?.Schema == null) throw new Exceptions.ArgumentException("The entity is not valid.");
            entities[entity.Schema.GUID] = new Entity(entity);
        }
        public bool DeleteEntity(Schema schema) => schema != null && entities.Remove(schema.GUID);
        public IList<Guid> GetEntitySchemaGuids() => entities.Keys.ToList();

        /// <summary>Stand-in: a copy outside any document, with copies of the parameters and entities.</summary>
        internal Element CloneElement()
        {
            var copy = (Element)MemberwiseClone();
            copy.Id = ElementId.InvalidElementId;
            copy.UniqueId = null;
            copy.Document = null;
            copy.IsDeleted = false;
            copy.parameters = new List<Parameter>();
            copy.entities = entities.ToDictionary(kv => kv.Key, kv => new Entity(kv.Value));
            foreach (var p in parameters) copy.AddParameter(p.Copy());
            return copy;
        }

        public override string ToString() => GetType().FullName;
        public void Dispose() { }
    }
}
