/*
 * Adds one simple field named after the property. If the property type implements IRevitEntity,
 * the field is declared as String and linked to the sub-schema GUID read from that type's
 * SchemaAttribute. Any other type is used directly as the field's value type.
 */
using System;
using Autodesk.Revit.DB.ExtensibleStorage;
using AlneNex.One.Commons.Interfaces;
using Support;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    internal class SimpleFieldCreator : IFieldFactory
    {
        public SimpleFieldCreator()
        {
        }

        public FieldBuilder CreateField(SchemaBuilder schemaBuilder, System.Reflection.PropertyInfo propertyInfo)
        {
            FieldBuilder field;
            // GetInterface looks up the interface by name, and comparing the result with
            // typeof(IRevitEntity) makes only that exact interface count.
            if (propertyInfo.PropertyType.GetInterface("IRevitEntity") == typeof(IRevitEntity))
            {
                AttributeReader<SchemaAttribute> attributeReader = new AttributeReader<SchemaAttribute>();

                field = schemaBuilder.AddSimpleField(propertyInfo.Name, typeof(System.String));

                SchemaAttribute SchemaAttribute = attributeReader.GetAttribute(propertyInfo.PropertyType);

                field.SetSubSchemaGUID(SchemaAttribute.GUID);
            }
            else
            {
                field = schemaBuilder.AddSimpleField(propertyInfo.Name, propertyInfo.PropertyType);
            }
            return field;
        }
    }
}
