// Revit API stand-in (host program): builds a field of a schema.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder : IDisposable
    {
        internal FieldBuilder(string name, ContainerType containerType, Type keyType, Type valueType)
        { Name = name; Container = containerType; KeyType = keyType; ValueType = valueType; }
        internal string Name { get; }
        internal ContainerType Container { get; }
        internal Type KeyType { get; }
        internal Type ValueType { get; }
        internal string Doc { get; private set; } = string.Empty;
        internal ForgeTypeId Spec { get; private set; } = new ForgeTypeId();
        internal Guid SubSchema { get; private set; }

        public FieldBuilder SetDocumentation(string documentation) { Doc = documentation; return this; }
        public FieldBuilder SetSpec(ForgeTypeId specTypeId) { Spec = specTypeId; return this; }
        public FieldBuilder SetSubSchemaGUID(Guid guid) { SubSchema = guid; return this; }
        public bool NeedsUnits() => ValueType == typeof(double) || ValueType == typeof(float) || ValueType == typeof(XYZ) || ValueType == typeof(UV);
        public void Dispose() { }
    }
}
