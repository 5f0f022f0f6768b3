/*
 * Reads an element's editable parameters and looks up single parameters. The ordered path uses
 * GetOrderedParameters, the properties-palette order, and the unordered path uses the Parameters
 * set; both drop read-only parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions;

public static class ElementExtensions
{
    public static List<Parameter> GetParameters(this Element element, bool isOrderedParameters = false)
    {
        return isOrderedParameters ? element.GetOrderedParameters().Where(e => !e.IsReadOnly).ToList() : element.Parameters.Cast<Parameter>().Where(e => !e.IsReadOnly).ToList() ;
    }

    public static List<Parameter> GetCustomOrderedParameters(this Element element, bool isOrderedParameters = false)
    {
        // Sorts by Id.Value ascending, so built-in parameters with negative ids come first; ids 5,
        // -1001, -200 come back as -1001, -200, 5.
        return element.GetParameters(isOrderedParameters).Cast<Parameter>().OrderBy(e => e.Id.Value).ThenBy(e => e.IsReadOnly).ToList() ;
    }
    
    public static Parameter? GetOrderedParameter(this Element element, long paramterId)
    {
        // Searches only GetOrderedParameters, read-only entries included; null when no id matches.
        return element.GetOrderedParameters().FirstOrDefault(e => e.Id.Value == paramterId);
    }

    public static Parameter? GetOrderedParameter(this Element element, BuiltInParameter paramterId)
    {
        return element.GetOrderedParameter((long) paramterId);
    }
   
}
