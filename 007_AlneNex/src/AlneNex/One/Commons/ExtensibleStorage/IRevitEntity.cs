/*
 * Marks a class whose instances are stored in Revit's extensible storage under the schema its
 * SchemaAttribute names; a property of such a type becomes a sub-schema field.
 */
namespace AlneNex.One.Commons.ExtensibleStorage
{
    public interface IRevitEntity
    {
    }
}
