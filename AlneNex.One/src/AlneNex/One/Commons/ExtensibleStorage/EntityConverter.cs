/*
 * Turns an IRevitEntity into a Revit Entity of its schema and back. Each FieldAttribute property is
 * one field; a property whose type is itself an IRevitEntity is kept as JSON text in its String
 * field (the field creators declare it so), every other value is stored as it is.
 */
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    public class EntityConverter : IEntityConverter
    {
        private static readonly MethodInfo EntitySet = typeof(Entity).GetMethods()
            .Single(m => m.Name == nameof(Entity.Set) && m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(Field));

        private static readonly MethodInfo EntityGet = typeof(Entity).GetMethods()
            .Single(m => m.Name == nameof(Entity.Get) && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Field));

        private readonly ISchemaCreator _schemaCreator;

        public EntityConverter() : this(new SchemaCreator())
        {
        }

        public EntityConverter(ISchemaCreator schemaCreator)
        {
            _schemaCreator = schemaCreator;
        }

        public Entity Convert(IRevitEntity revitEntity)
        {
            var type = revitEntity.GetType();
            var schema = _schemaCreator.CreateSchema(type);
            var entity = new Entity(schema);
            foreach (var property in SchemaCreator.GetFieldProperties(type))
            {
                var value = property.GetValue(revitEntity);
                if (value == null) continue;
                var field = schema.GetField(property.Name);
                if (value is IRevitEntity) value = JsonConvert.SerializeObject(value);
                EntitySet.MakeGenericMethod(field.ValueType).Invoke(entity, new[] { field, value });
            }

            return entity;
        }

        public TRevitEntity Convert<TRevitEntity>(Entity entity) where TRevitEntity : class, IRevitEntity
        {
            var revitEntity = Activator.CreateInstance<TRevitEntity>();
            foreach (var property in SchemaCreator.GetFieldProperties(typeof(TRevitEntity)))
            {
                var field = entity.Schema.GetField(property.Name);
                if (field == null || !property.CanWrite) continue;
                var value = EntityGet.MakeGenericMethod(field.ValueType).Invoke(entity, new object[] { field });
                if (typeof(IRevitEntity).IsAssignableFrom(property.PropertyType))
                    value = string.IsNullOrEmpty(value as string) ? null : JsonConvert.DeserializeObject((string)value, property.PropertyType);
                property.SetValue(revitEntity, value);
            }

            return revitEntity;
        }
    }
}
