/*
 * Adds a map field named after the property, keyed by the first generic argument. If the value
 * type (the second argument) implements IRevitEntity, values are declared as String and linked to
 * that type's SchemaAttribute sub-schema GUID; otherwise the value type is used as is.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using AlneNex.One.Commons.Interfaces;
using Newtonsoft.Json;
using Support;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    internal class MapFieldCreator : IFieldFactory
    {
        public MapFieldCreator()
        {
        }

        public FieldBuilder CreateField(SchemaBuilder schemaBuilder, System.Reflection.PropertyInfo propertyInfo)
        {
            FieldBuilder field;

            // Needs at least two generic arguments; IDictionary<string, int> gives key string and
            // value int.
            var keyType = propertyInfo.PropertyType.GetGenericArguments()[0];
            var valueType = propertyInfo.PropertyType.GetGenericArguments()[1];

            if (valueType.GetInterface("IRevitEntity") == typeof(IRevitEntity))
            {
                field = schemaBuilder.AddMapField(propertyInfo.Name, keyType, typeof(System.String));

                SchemaAttribute SchemaAttribute = new AttributeReader<SchemaAttribute>().GetAttribute(valueType);

                field.SetSubSchemaGUID(SchemaAttribute.GUID);
            }
            else
            {
                field = schemaBuilder.AddMapField(propertyInfo.Name, keyType, valueType);
            }
            field.NeedsUnits();
            return field;

        }
    }
}
