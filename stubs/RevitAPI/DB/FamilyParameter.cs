// Revit API stand-in (host program): a parameter of a family document.
using System;

namespace Autodesk.Revit.DB
{
    public class FamilyParameter : APIObject
    {
        internal FamilyParameter(InternalDefinition definition, StorageType storageType, bool isInstance)
        { Definition = definition; StorageType = storageType; IsInstance = isInstance; }
        public InternalDefinition Definition { get; }
        public StorageType StorageType { get; }
        public ElementId Id => Definition.Id;
        public bool IsInstance { get; internal set; }
        public bool IsShared => GUID != Guid.Empty;
        public Guid GUID { get; internal set; } = Guid.Empty;
        public new bool IsReadOnly { get; set; }
        public bool IsDeterminedByFormula => !string.IsNullOrEmpty(Formula);
        public bool CanAssignFormula => true;
        public bool UserModifiable { get; set; } = true;
        public bool IsReporting { get; set; }
        public string Formula { get; internal set; }
        public ParameterSet AssociatedParameters { get; } = new ParameterSet();
        public ForgeTypeId GetDataType() => Definition.GetDataType();
        public ForgeTypeId GetUnitTypeId() => Definition.GetDataType() == SpecTypeId.Length ? UnitTypeId.Feet : UnitTypeId.General;
    }
}
