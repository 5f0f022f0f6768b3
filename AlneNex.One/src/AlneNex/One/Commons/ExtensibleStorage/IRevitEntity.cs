/*
 * Marks a class whose properties are kept in Revit extensible storage; the class carries a
 * SchemaAttribute and its stored properties a FieldAttribute.
 */
namespace AlneNex.One.Commons.ExtensibleStorage;

public interface IRevitEntity
{
}
