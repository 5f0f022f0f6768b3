// Revit API stand-in (host program): a registered extensible-storage schema (kept in memory for the session).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema : IDisposable
    {
        private static readonly Dictionary<Guid, Schema> Registry = new Dictionary<Guid, Schema>();
        private readonly List<Field> fields;

        internal Schema(SchemaBuilder builder)
        {
            GUID = builder.Guid;
            SchemaName = builder.Name;
            VendorId = builder.Vendor;
            Documentation = builder.Doc;
            ReadAccessLevel = builder.ReadAccess;
            WriteAccessLevel = builder.WriteAccess;
            ApplicationGUID = builder.ApplicationGuid;
            fields = builder.Fields.Select(f => new Field(f, this)).ToList();
            Registry[GUID] = this;
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string VendorId { get; }
        public string Documentation { get; }
        public AccessLevel ReadAccessLevel { get; }
        public AccessLevel WriteAccessLevel { get; }
        public Guid ApplicationGUID { get; }
        public bool IsValidObject => Registry.ContainsKey(GUID);

        public static Schema Lookup(Guid guid) => Registry.TryGetValue(guid, out var s) ? s : null;
        public static IList<Schema> ListSchemas() => Registry.Values.ToList();
        public static void EraseSchemaAndAllEntities(Schema schema, bool overrideWriteAccessWithUserPermission) => Registry.Remove(schema.GUID);
        public static void EraseSchemaAndAllEntities(Schema schema) => Registry.Remove(schema.GUID);

        public IList<Field> ListFields() => fields.ToList();
        public Field GetField(string fieldName) => fields.FirstOrDefault(f => f.FieldName == fieldName);
        public bool ReadAccessGranted() => true;
        public bool WriteAccessGranted() => true;
        public void Dispose() { }
    }
}
