/*
 * Chooses how a class property becomes a field of an extensible-storage schema. Non-generic
 * property types go to SimpleFieldCreator. For generic types, the property type itself is checked,
 * and a generic definition of IDictionary<,> or IList<>
 * selects MapFieldCreator or ArrayFieldCreator. The chosen creator gets the same SchemaBuilder and
 * PropertyInfo and returns the FieldBuilder it added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    internal class FieldFactory : IFieldFactory
    {
        public FieldFactory()
        {
        }

        public FieldBuilder CreateField(SchemaBuilder schemaBuilder, System.Reflection.PropertyInfo propertyInfo)
        {
            // Stays null when the generic type matches neither definition, which leads to the
            // NotSupportedException below.
            IFieldFactory fieldCreator = null;
            Type childType = propertyInfo.PropertyType;

            if (childType.IsGenericType)
            {
                var childGenTypes = new[] { childType };

                // The first match ends the loop; IDictionary<,> is tested before IList<>.
                for (int i = 0; i < childGenTypes.Length; i++)
                {
                    var propType = childGenTypes[i];

                    if (propType.IsGenericType)
                    {
                        if (propType.GetGenericTypeDefinition().Equals(typeof(IDictionary<,>)))
                        {
                            fieldCreator = new MapFieldCreator();
                            break;
                        }
                    }

                    if (propType.IsGenericType)
                    {
                        if (propType.GetGenericTypeDefinition().Equals(typeof(IList<>)))
                        {
                            fieldCreator = new ArrayFieldCreator();
                            break;
                        }
                    }
                }
                // Any other generic property type is rejected; for example, List<int> or int?
                // ends here.
                if (fieldCreator == null)
                {
                    var message = new System.Text.StringBuilder();
                    message.Append(string.Format("Type {0} does not supported.", childType));
                    message.Append($"Only IList<T> and IDictionary<TKey, TValue> generic types are supproted");
                    throw new NotSupportedException(message.ToString());
                }
            }
            else
            {
                // Every non-generic type lands here, and whether it is a valid field type is left
                // to SimpleFieldCreator and the schema builder.
                fieldCreator = new SimpleFieldCreator();
            }
            return fieldCreator.CreateField(schemaBuilder, propertyInfo);
        }
    }
}
