// Revit API stand-in (host program): builds a schema: name, access, fields; Finish registers it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder : IDisposable
    {
        internal readonly List<FieldBuilder> Fields = new List<FieldBuilder>();
        public SchemaBuilder(Guid guid)
        {
            if (Schema.Lookup(guid) != null) throw new Exceptions.ArgumentException("A schema with this GUID already exists.");
            Guid = guid;
        }

        internal Guid Guid { get; }
        internal string Name { get; private set; }
        internal string Vendor { get; private set; } = string.Empty;
        internal string Doc { get; private set; } = string.Empty;
        internal AccessLevel ReadAccess { get; private set; } = AccessLevel.Public;
        internal AccessLevel WriteAccess { get; private set; } = AccessLevel.Public;
        internal Guid ApplicationGuid { get; private set; }

        public static bool AcceptableName(string name) => !string.IsNullOrEmpty(name) && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$");
        public static bool VendorIdIsValid(string vendorId) => !string.IsNullOrEmpty(vendorId);
        public static bool GUIDIsValid(Guid guid) => guid != Guid.Empty;

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            if (!AcceptableName(schemaName)) throw new Exceptions.ArgumentException("The schema name is not acceptable.");
            Name = schemaName; return this;
        }
        public SchemaBuilder SetVendorId(string vendorId) { Vendor = vendorId; return this; }
        public SchemaBuilder SetDocumentation(string documentation) { Doc = documentation; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) { ReadAccess = readAccessLevel; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) { WriteAccess = writeAccessLevel; return this; }
        public SchemaBuilder SetApplicationGUID(Guid applicationGUID) { ApplicationGuid = applicationGUID; return this; }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => AddField(new FieldBuilder(fieldName, ContainerType.Simple, null, fieldType));
        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => AddField(new FieldBuilder(fieldName, ContainerType.Array, null, fieldType));
        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => AddField(new FieldBuilder(fieldName, ContainerType.Map, keyType, valueType));

        private FieldBuilder AddField(FieldBuilder field)
        {
            if (!AcceptableName(field.Name)) throw new Exceptions.ArgumentException("The field name is not acceptable.");
            if (Fields.Any(f => f.Name == field.Name)) throw new Exceptions.ArgumentException("A field of this name already exists.");
            Fields.Add(field);
            return field;
        }

        public bool Ready() => Name != null;
        public Schema Finish()
        {
            if (!Ready()) throw new Exceptions.InvalidOperationException("The schema has no name.");
            return new Schema(this);
        }
        public void Dispose() { }
    }
}
