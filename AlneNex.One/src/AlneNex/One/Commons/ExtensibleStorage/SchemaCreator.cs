/*
 * Builds (or finds, when already registered) the extensible-storage schema of an IRevitEntity
 * class: its GUID, name and documentation from the class's SchemaAttribute, one field per property
 * marked with FieldAttribute, made by FieldFactory. Entities are readable by all and written by the
 * add-in's vendor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB.ExtensibleStorage;
using Support;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    public class SchemaCreator : ISchemaCreator
    {
        internal const string VendorId = "AlneNex";

        public Schema CreateSchema(Type type)
        {
            var schemaAttribute = new AttributeReader<SchemaAttribute>().GetAttribute(type);
            var schema = Schema.Lookup(schemaAttribute.GUID);
            if (schema != null) return schema;

            var schemaBuilder = new SchemaBuilder(schemaAttribute.GUID);
            schemaBuilder.SetSchemaName(schemaAttribute.SchemaName);
            schemaBuilder.SetVendorId(VendorId);
            schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
            if (!string.IsNullOrEmpty(schemaAttribute.Documentation))
                schemaBuilder.SetDocumentation(schemaAttribute.Documentation);

            var fieldFactory = new FieldFactory();
            foreach (var property in GetFieldProperties(type))
            {
                var fieldAttribute = property.GetCustomAttribute<FieldAttribute>();
                var field = fieldFactory.CreateField(schemaBuilder, property);
                if (!string.IsNullOrEmpty(fieldAttribute.Documentation))
                    field.SetDocumentation(fieldAttribute.Documentation);
                if (field.NeedsUnits())
                    field.SetSpec(fieldAttribute.UnitType);
            }

            return schemaBuilder.Finish();
        }

        internal static IEnumerable<PropertyInfo> GetFieldProperties(Type type) =>
            type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.GetCustomAttribute<FieldAttribute>() != null);
    }
}
