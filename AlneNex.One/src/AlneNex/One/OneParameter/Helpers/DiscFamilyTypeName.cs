/*
 * Reads the family and type names an element shows (written from the row model that asks for
 * them): an element type gives its own, any other element those of its type, and an element
 * without a type its own name as the type name with no family name.
 */
using System;
using Autodesk.Revit.DB;

namespace DiepassMamty.Helpers
{
    public sealed class DiscFamilyTypeName
    {
        public static DiscFamilyTypeName Instance { get; } = new DiscFamilyTypeName();

        private DiscFamilyTypeName()
        {
        }

        /// <summary>
        /// Item1 is the family name, Item2 the type name.
        /// </summary>
        public Tuple<string, string> GetTypeAndFamilyName(Element element)
        {
            var type = element as ElementType ?? element.Document?.GetElement(element.GetTypeId()) as ElementType;
            return type == null
                ? Tuple.Create(string.Empty, element.Name)
                : Tuple.Create(type.FamilyName, type.Name);
        }
    }
}
