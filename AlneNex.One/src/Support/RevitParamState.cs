/*
 * Supplies key and filter functions for queries over ElementIds and RevitParameter objects. Three
 * identical selectors reduce an ElementId to its long value through ElementIdValueReader.GetValue.
 * Parameters are filtered to the Schedule kind of OtherParamTypes, grouped by an int key from
 * SingletonHolder250.GetParamKey, and reduced to one parameter per group.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Models;

namespace Support;

internal static class RevitParamState
{
    private static string stateName;

    [Serializable]
    internal sealed class RevitParamSelectors
    {
        public static Func<ElementId, long> ElementIdKeySelector;

        public static Func<ElementId, long> ElementIdKeySelectorCopy;

        public static Func<ElementId, long> ElementIdKeySelectorSecond;

        public static Func<RevitParameter, bool> IsScheduleParam;

        public static Func<RevitParameter, int> RevitParamKeySelector;

        public static Func<IGrouping<int, RevitParameter>, int> GroupRevitParamKey;

        public static Func<IGrouping<int, RevitParameter>, RevitParameter> GroupFirstRevitParam;

        public static Func<Element, bool> IsElementSelected;

        public static readonly RevitParamSelectors DefaultRevitParamSelectors = InstanceHolder3345.CreateRevitParamSelectors();

        internal long GetElementIdKey(ElementId a)
        {
            return ElementIdValueReader.GetValue(a);
        }

        internal long GetElementIdKeyCopy(ElementId a)
        {
            return ElementIdValueReader.GetValue(a);
        }

        internal long GetElementIdKeySecond(ElementId a)
        {
            return ElementIdValueReader.GetValue(a);
        }

        /// <summary>
        /// Compares the parameter's other-type with OtherParamTypes.Schedule; every other kind is
        /// rejected.
        /// </summary>
        internal bool IsScheduleRevitParam(RevitParameter a)
        {
            return RevitParameterTypeReader.GetOtherParamType(a) == OtherParamTypes.Schedule;
        }

        internal int GetRevitParamKey(RevitParameter a)
        {
            return SingletonHolder250.GetParamKey(a);
        }

        internal int GetRevitParamGroupKey(IGrouping<int, RevitParameter> a)
        {
            return IntGroupKeyReader.GetGroupKey(a);
        }

        /// <summary>
        /// FirstOrDefault returns null instead of throwing on an empty grouping, though groups made
        /// by GroupBy always hold at least one item.
        /// </summary>
        internal RevitParameter GetGroupFirstRevitParamOrDefault(IGrouping<int, RevitParameter> a)
        {
            return a.FirstOrDefault();
        }
    }
}
