// Revit API stand-in (host program): a field of a schema.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field : IDisposable
    {
        private readonly ForgeTypeId spec;
        internal Field(FieldBuilder builder, Schema schema)
        {
            FieldName = builder.Name; ContainerType = builder.Container; KeyType = builder.KeyType; ValueType = builder.ValueType;
            Documentation = builder.Doc; SubSchemaGUID = builder.SubSchema; spec = builder.Spec; Schema = schema;
        }
        public string FieldName { get; }
        public ContainerType ContainerType { get; }
        public Type KeyType { get; }
        public Type ValueType { get; }
        public string Documentation { get; }
        public Guid SubSchemaGUID { get; }
        public Schema SubSchema => Schema.Lookup(SubSchemaGUID);
        public Schema Schema { get; }
        public bool IsValidObject => true;
        public ForgeTypeId GetSpecTypeId() => spec;
        public bool CompatibleUnit(ForgeTypeId unitTypeId) => true;
        public void Dispose() { }
    }
}
