// Revit API stand-in (host program): the types and parameters of a family document.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyManager : APIObject
    {
        private readonly Document document;
        private readonly List<FamilyParameter> parameters = new List<FamilyParameter>();
        private readonly FamilyTypeSet types = new FamilyTypeSet();
        private long nextId = 800000;

        internal FamilyManager(Document document) { this.document = document; }

        public FamilyType CurrentType { get; set; }
        public FamilyTypeSet Types => types;
        public FamilyParameterSet Parameters { get { var set = new FamilyParameterSet(); foreach (var p in parameters) set.Insert(p); return set; } }
        public IList<FamilyParameter> GetParameters() => parameters.ToList();
        public FamilyParameter get_Parameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);
        public FamilyParameter get_Parameter(BuiltInParameter parameterId) => parameters.FirstOrDefault(p => p.Definition is InternalDefinition d && d.BuiltInParameter == parameterId);
        public FamilyParameter get_Parameter(System.Guid guid) => parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
        public FamilyParameter get_Parameter(Definition definition) => parameters.FirstOrDefault(p => p.Definition.Name == definition?.Name);

        public FamilyType NewType(string typeName)
        {
            if (types.Cast<FamilyType>().Any(t => t.Name == typeName)) throw new Exceptions.ArgumentException("The type name is already in use.");
            var type = new FamilyType(typeName);
            types.Insert(type);
            CurrentType = type;
            return type;
        }
        public void RenameCurrentType(string typeName) { if (CurrentType != null) CurrentType.Name = typeName; }
        public void DeleteCurrentType() { if (CurrentType != null) { types.Erase(CurrentType); CurrentType = types.Cast<FamilyType>().FirstOrDefault(); } }

        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, ForgeTypeId specTypeId, bool isInstance)
        {
            if (parameters.Any(p => p.Definition.Name == parameterName)) throw new Exceptions.ArgumentException("The parameter name is already in use.");
            var p = new FamilyParameter(new InternalDefinition(parameterName, specTypeId) { ParameterGroupId = groupTypeId, Id = new ElementId(nextId++) }, StorageTypeOf(specTypeId), isInstance);
            parameters.Add(p);
            return p;
        }
        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, Category familyCategory, bool isInstance) =>
            AddParameter(parameterName, groupTypeId, new ForgeTypeId("autodesk.spec:spec.reference-1.0.0"), isInstance);
        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, ForgeTypeId groupTypeId, bool isInstance)
        {
            var p = AddParameter(familyDefinition.Name, groupTypeId, familyDefinition.GetDataType(), isInstance);
            p.GUID = familyDefinition.GUID;
            return p;
        }
        public void RemoveParameter(FamilyParameter familyParameter) => parameters.Remove(familyParameter);
        public void RenameParameter(FamilyParameter familyParameter, string name) => familyParameter.Definition.Name = name;
        public void MakeInstance(FamilyParameter familyParameter) => familyParameter.IsInstance = true;
        public void MakeType(FamilyParameter familyParameter) => familyParameter.IsInstance = false;
        public void SetFormula(FamilyParameter familyParameter, string formula) => familyParameter.Formula = formula;
        public void ReorderParameters(IList<FamilyParameter> parameters) { this.parameters.Clear(); this.parameters.AddRange(parameters); }
        public FamilyParameter GetAssociatedFamilyParameter(Parameter elementParameter) => null;
        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter) { }

        public void Set(FamilyParameter familyParameter, string value) => SetValue(familyParameter, value);
        public void Set(FamilyParameter familyParameter, int value) => SetValue(familyParameter, value);
        public void Set(FamilyParameter familyParameter, double value) => SetValue(familyParameter, value);
        public void Set(FamilyParameter familyParameter, ElementId value) => SetValue(familyParameter, value);
        public void SetValueString(FamilyParameter familyParameter, string value) => SetValue(familyParameter, value);

        private void SetValue(FamilyParameter parameter, object value)
        {
            document.EnsureModifiable();
            if (CurrentType == null) throw new Exceptions.InvalidOperationException("There is no current type.");
            if (parameter.IsReadOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            CurrentType.Values[parameter] = value;
        }

        private static StorageType StorageTypeOf(ForgeTypeId spec)
        {
            if (spec == SpecTypeId.String.Text || spec == SpecTypeId.String.MultilineText || spec == SpecTypeId.String.Url) return StorageType.String;
            if (spec == SpecTypeId.Int.Integer || spec == SpecTypeId.Boolean.YesNo) return StorageType.Integer;
            if (spec != null && spec.TypeId.StartsWith("autodesk.spec.reference")) return StorageType.ElementId;
            return StorageType.Double;
        }
    }
}
