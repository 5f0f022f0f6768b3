/*
 * Reading a parameter for colour by value (written from the Visualize tab that calls it): whether
 * two definitions are the same parameter, the value as the text a row shows, the value as a number
 * the rows sort by, and an element's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.VisualizeFeature
{
    internal static class ParameterValues
    {
        /// <summary>
        /// Built-in parameters match by their built-in id, shared ones by GUID, others by id, and
        /// definitions without any of these by name.
        /// </summary>
        internal static bool IsSameDefinition(Definition first, Definition second)
        {
            if (first == null || second == null) return false;
            if (ReferenceEquals(first, second)) return true;
            if (first is ExternalDefinition a && second is ExternalDefinition b) return a.GUID == b.GUID;
            if (first is InternalDefinition x && second is InternalDefinition y)
            {
                if (x.BuiltInParameter != BuiltInParameter.INVALID || y.BuiltInParameter != BuiltInParameter.INVALID)
                    return x.BuiltInParameter == y.BuiltInParameter;
                if (x.Id != ElementId.InvalidElementId && y.Id != ElementId.InvalidElementId)
                    return x.Id == y.Id;
            }
            return first.Name == second.Name;
        }

        /// <summary>
        /// The text of a text parameter, else the value as Revit shows it; null when empty.
        /// </summary>
        internal static string GetValueText(Parameter parameter)
        {
            var text = parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
            return string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>
        /// Integer, double and element id values as numbers; text and no value give 0.
        /// </summary>
        internal static double GetNumericValue(Parameter parameter)
        {
            switch (parameter.StorageType)
            {
                case StorageType.Integer: return parameter.AsInteger();
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.ElementId: return parameter.AsElementId()?.Value ?? 0d;
                default: return 0d;
            }
        }

        /// <summary>
        /// The element's own parameters, and with includeType those of its type after them.
        /// </summary>
        internal static List<Parameter> GetParameterList(this Element element, bool includeType)
        {
            var parameters = element.Parameters.Cast<Parameter>().ToList();
            if (includeType && element.Document?.GetElement(element.GetTypeId()) is ElementType type)
                parameters.AddRange(type.Parameters.Cast<Parameter>());
            return parameters;
        }
    }
}
