/*
 * Gives LINQ what it needs to read a parameter's definition name and to group parameters by id.
 * The name comes from the parameter's Definition. The key is the long value of the parameter's ElementId, and each group is
 * turned back into its key and a new List of its members. Static Func slots of the matching types
 * sit beside the methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Support;

internal static class ParameterState
{
    [Serializable]
    internal sealed class ParameterSelectors
    {
        public static Func<Parameter, string> ParameterNameSelector;

        public static Func<Parameter, long> ParameterIdSelector;

        public static Func<IGrouping<long, Parameter>, long> ParameterGroupIdSelector;

        public static Func<IGrouping<long, Parameter>, List<Parameter>> ParameterGroupListSelector;

        public static readonly ParameterSelectors DefaultParameterSelectors = new ParameterSelectors();

        internal string GetParameterName(Parameter a)
        {
            return a.Definition.Name;
        }

        internal long GetParameterKey(Parameter a)
        {
            return a.Id.Value;
        }

        internal long GetParameterGroupId(IGrouping<long, Parameter> a)
        {
            return a.Key;
        }

        internal List<Parameter> GetParameterGroupList(IGrouping<long, Parameter> a)
        {
            return a.ToList();
        }
    }
}
