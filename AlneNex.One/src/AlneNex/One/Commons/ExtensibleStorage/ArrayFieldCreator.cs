/*
 * Adds an array field named after the property, with the element type taken from the property
 * type's first generic argument. An element type that implements IRevitEntity is stored as String
 * and linked to its SchemaAttribute sub-schema GUID.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using AlneNex.One.Commons.Interfaces;
using Support;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    internal class ArrayFieldCreator : IFieldFactory
    {
        public ArrayFieldCreator()
        {
        }

        public FieldBuilder CreateField(SchemaBuilder schemaBuilder, System.Reflection.PropertyInfo propertyInfo)
        {
            FieldBuilder field;

            // For example, IList<double> gives double; a non-generic property type has no
            // arguments, so indexing throws.
            var parentType = propertyInfo.PropertyType.GetGenericArguments()[0];

            if (parentType.GetInterface("IRevitEntity") == typeof(IRevitEntity))
            {
                field = schemaBuilder.AddArrayField(propertyInfo.Name, typeof(System.String));
                SchemaAttribute SchemaAttribute = new AttributeReader<SchemaAttribute>().GetAttribute(parentType);
                field.SetSubSchemaGUID(SchemaAttribute.GUID);
            }
            else
            {
                field = schemaBuilder.AddArrayField(propertyInfo.Name, parentType);
            }
            return field;
        }
    }
}
