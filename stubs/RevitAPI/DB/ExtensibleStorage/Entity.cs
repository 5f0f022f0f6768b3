// Revit API stand-in (host program): the values of one schema's fields on an element.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity : IDisposable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        public Entity(Guid schemaGUID) { Schema = Schema.Lookup(schemaGUID) ?? throw new Exceptions.ArgumentException("No schema has this GUID."); }
        public Entity(Entity other)
        {
            Schema = other.Schema;
            foreach (var kv in other.values) values[kv.Key] = Copy(kv.Value);
        }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;
        public bool IsValidObject => true;
        public bool IsValid() => Schema != null;
        public bool ReadAccessGranted() => true;
        public bool WriteAccessGranted() => true;

        public T Get<T>(string fieldName) => Get<T>(FieldOf(fieldName));
        public T Get<T>(string fieldName, ForgeTypeId unitTypeId) => Get<T>(FieldOf(fieldName));
        public T Get<T>(Field field, ForgeTypeId unitTypeId) => Get<T>(field);
        public T Get<T>(Field field)
        {
            if (values.TryGetValue(field.FieldName, out var v)) return (T)Copy(v);
            // As in Revit: a field never set reads as its empty value (an empty list or map, a new entity, the default).
            if (field.ContainerType == ContainerType.Array) return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
            if (field.ContainerType == ContainerType.Map) return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
            if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
            if (typeof(T) == typeof(Entity)) return (T)(object)new Entity();
            if (typeof(T) == typeof(ElementId)) return (T)(object)ElementId.InvalidElementId;
            return default;
        }

        public void Set<T>(string fieldName, T value) => Set(FieldOf(fieldName), value);
        public void Set<T>(string fieldName, T value, ForgeTypeId unitTypeId) => Set(FieldOf(fieldName), value);
        public void Set<T>(Field field, T value, ForgeTypeId unitTypeId) => Set(field, value);
        public void Set<T>(Field field, T value)
        {
            if (field == null) throw new Exceptions.ArgumentNullException(nameof(field));
            values[field.FieldName] = Copy(value);
        }

        public void Clear(string fieldName) => values.Remove(fieldName);
        public void Clear(Field field) => values.Remove(field.FieldName);
        public bool RecognizedField(Field field) => Schema != null && Schema.GetField(field.FieldName) != null;

        private Field FieldOf(string fieldName) =>
            Schema?.GetField(fieldName) ?? throw new Exceptions.ArgumentException("The schema has no field named " + fieldName + ".");

        private static object Copy(object value)
        {
            switch (value)
            {
                case Entity e: return new Entity(e);
                case IDictionary d:
                    var map = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry kv in d) map.Add(kv.Key, Copy(kv.Value));
                    return map;
                case IList l when !(value is string):
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(value.GetType().IsGenericType ? value.GetType().GetGenericArguments()[0] : typeof(object)));
                    foreach (var item in l) list.Add(Copy(item));
                    return list;
                default: return value;
            }
        }

        public void Dispose() { }
    }
}
