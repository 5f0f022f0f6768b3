/*
 * Reads and writes an IRevitEntity on a Revit element through its schema. Reading looks the
 * schema up only, so a type never written gives null (and registers nothing); writing builds the
 * schema the first time and must run inside a transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Support;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    public static class ExtensibleStorageExtensions
    {
        private static readonly IEntityConverter Converter = new EntityConverter();

        public static T GetFromExtensibleStorage<T>(this Element element) where T : class, IRevitEntity
        {
            var entity = GetEntity<T>(element);
            return entity == null ? null : Converter.Convert<T>(entity);
        }

        public static bool SetToExtensibleStorage<T>(this Element element, T revitEntity) where T : class, IRevitEntity
        {
            element.SetEntity(Converter.Convert(revitEntity));
            return true;
        }

        public static bool AnyExtensibleStorage<T>(this Element element) where T : class, IRevitEntity
        {
            return GetEntity<T>(element) != null;
        }

        private static Entity GetEntity<T>(Element element)
        {
            var schema = Schema.Lookup(new AttributeReader<SchemaAttribute>().GetAttribute(typeof(T)).GUID);
            if (schema == null) return null;
            var entity = element.GetEntity(schema);
            return entity.IsValid() ? entity : null;
        }
    }
}
