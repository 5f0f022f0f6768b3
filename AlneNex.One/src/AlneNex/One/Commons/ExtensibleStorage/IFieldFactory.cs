/*
 * Contract that turns one reflected property into a field on a Revit extensible-storage schema
 * builder.
 */
using System.Reflection;

using Autodesk.Revit.DB.ExtensibleStorage;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    public interface IFieldFactory
    {
        FieldBuilder CreateField(SchemaBuilder schemaBuilder, PropertyInfo propertyInfo);
    }
}
