/*
 * Returns a (family name, type name) pair for an object. A family instance reads its symbol, an
 * element type reads itself, and any other element reads the type found through its type id.
 */
using Autodesk.Revit.DB;

namespace Support;

internal static class ElementTypeNames
{
    public static (string, string) GetElementFamilyAndTypeName(object obj)
    {
        var familyName = string.Empty;
        var typeName = string.Empty;
        if (obj is FamilyInstance instance)
        {
            familyName = instance.Symbol.FamilyName;
            typeName = instance.Symbol.Name;
        }
        else if (obj is ElementType elementType)
        {
            familyName = elementType.FamilyName;
            typeName = elementType.Name;
        }
        else if (obj is Element element)
        {
            var typeId = element.GetTypeId();
            if (typeId != ElementId.InvalidElementId)
            {
                var typeElement = element.Document.GetElement(typeId);
                // The type is used only when it has a category and is an ElementType. Otherwise,
                // or when nothing matches, both names stay empty strings rather than null.
                if (typeElement.Category != null && typeElement is ElementType type)
                {
                    familyName = type.FamilyName;
                    typeName = type.Name;
                }
            }
        }
        return (familyName, typeName);
    }
}
