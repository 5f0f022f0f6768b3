/*
 * Static store that maps a long key to a list of Revit elements, together with a shared separator
 * array holding " : ".
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support
{
    static class ParamValueCache
    {
        internal static Dictionary<long, List<Element>> ParameterValueCache
        {
            get { return parameterValueCache; }
            set { parameterValueCache = value; }
        }
        static Dictionary<long, List<Element>> parameterValueCache = new Dictionary<long, List<Element>>();
        internal static readonly string[] ValueSeparators = { " : " };
    }
}
