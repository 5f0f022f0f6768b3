/*
 * Provides the key, filter and projection functions that LINQ queries over Revit elements,
 * parameters and change reports use to group and deduplicate. Key selectors reduce a parameter's
 * ElementId to its long value, build a five-field record from a ReportInfo, or read a change's
 * parameter id. The matching group selectors then take the first member of each group or copy the
 * group into a List. Each static Func field has the type of one instance method, so it can hold a
 * delegate bound to DefaultElementSelectors, and it stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Models;

namespace Support;

internal static class ElementSelectorState
{
    [Serializable]
    internal sealed class ElementSelectors
    {
        public static Func<Element, bool> IsElementSelected;

        public static Func<Element, string> ElementNameSelector;

        public static Func<IGrouping<string, Element>, string> GroupNameSelector;

        public static Func<IGrouping<string, Element>, Element> GroupFirstElementSelector;

        public static Func<KeyValuePair<string, List<ChangedColumns>>, IEnumerable<ChangedColumns>> ChangedColumnsValuesSelector;

        public static Func<ChangedColumns, long> ChangedColumnIdSelector;

        public static Func<KeyValuePair<long, List<long>>, IEnumerable<long>> IdValuesSelector;

        public static Func<List<ChangedColumns>, bool> HasChangedColumns;

        public static Func<List<ChangedColumns>, IEnumerable<ChangedColumns>> ChangedColumnsListSelector;

        public static Func<ChangedColumns, bool> ChangedColumnFilter;

        public static Func<ChangedColumns, long> ChangedColumnKeySelector;

        public static Func<IGrouping<long, ChangedColumns>, ChangedColumns> GroupFirstChangedColumn;

        public static Func<ReportInfo, int> ReportInfoCountSelector;

        public static Func<ReportInfo, CellParameterRecord<string, string, string, string, string>> ReportInfoKeySelector;

        public static Func<IGrouping<CellParameterRecord<string, string, string, string, string>, ReportInfo>, ReportInfo> GroupFirstReportInfo;

        public static Func<ParamExportInfo, bool> IsParamExportInfo;

        public static Func<Parameter, long> ParameterIdSelector;

        public static Func<IGrouping<long, Parameter>, long> ParameterGroupIdSelector;

        public static Func<IGrouping<long, Parameter>, List<Parameter>> ParameterGroupListSelector;

        public static Func<Parameter, long> ParameterKeySelector;

        public static Func<IGrouping<long, Parameter>, long> ParameterGroupKeySelector;

        public static Func<IGrouping<long, Parameter>, List<Parameter>> ParameterGroupListCopySelector;

        public static readonly ElementSelectors DefaultElementSelectors = InstanceHolder2565.CreateElementSelectors();

        internal string GetElementName(Element a)
        {
            return Holder76.GetElementName(a);
        }

        internal string GetGroupName(IGrouping<string, Element> a)
        {
            return SingletonHolder3094.GetGroupKey(a);
        }

        /// <summary>
        /// GroupBy never yields an empty group, so First does not throw on its output; a hand-built
        /// empty grouping would throw InvalidOperationException.
        /// </summary>
        internal Element GetGroupFirstElement(IGrouping<string, Element> a)
        {
            return a.First();
        }

        /// <summary>
        /// Returns the list stored under the pair's key, read by reference through
        /// SheetSlot61.GetPairValue, so a SelectMany over a dictionary can flatten every list of
        /// changes into one sequence.
        /// </summary>
        internal IEnumerable<ChangedColumns> GetChangedColumnsValues(KeyValuePair<string, List<ChangedColumns>> a)
        {
            return SheetSlot61.GetPairValue(ref a);
        }

        internal long GetChangedColumnId(ChangedColumns a)
        {
            return ChangedColumnsIdReader.GetColumnId(a);
        }

        internal IEnumerable<long> GetIdValues(KeyValuePair<long, List<long>> a)
        {
            return InstanceHolder61.GetPairValue(ref a);
        }

        /// <summary>
        /// True only when SingletonHolder2782.GetCount reports at least one item; an empty list
        /// gives a count of 0 and fails the test.
        /// </summary>
        internal bool HasAnyChangedColumns(List<ChangedColumns> a)
        {
            return SingletonHolder2782.GetCount(a) > 0;
        }

        internal IEnumerable<ChangedColumns> AsChangedColumns(List<ChangedColumns> a)
        {
            return a;
        }

        /// <summary>
        /// Keys a change by the long value of its parameter's ElementId, reached through
        /// SingletonHolder218.GetParameter and ParamIdProvider.GetId. Two changes to the same
        /// parameter share a key, and GetGroupFirstChangedColumn then keeps only the first of them.
        /// </summary>
        internal long GetChangedColumnKey(ChangedColumns a)
        {
            return ElementIdValueReader.GetValue(ParamIdProvider.GetId(SingletonHolder218.GetParameter(a)));
        }

        internal ChangedColumns GetGroupFirstChangedColumn(IGrouping<long, ChangedColumns> a)
        {
            return a.First();
        }

        internal int GetReportInfoCount(ReportInfo a)
        {
            return ReportInfoCountReader.GetCount(a);
        }

        /// <summary>
        /// The equality of this five-field record decides which reports GroupBy merges into one
        /// group; GetGroupFirstReportInfo then keeps the first report of each group.
        /// </summary>
        internal CellParameterRecord<string, string, string, string, string> GetReportInfoKey(ReportInfo a)
        {
            return new CellParameterRecord<string, string, string, string, string>(
                ReportInfoFirstFieldReader.GetField(a),
                SingletonHolder2042.GetField(a),
                ReportInfoThirdFieldReader.GetField(a),
                ReportInfoFourthFieldReader.GetField(a),
                SingletonHolder026.GetField(a));
        }

        internal ReportInfo GetGroupFirstReportInfo(IGrouping<CellParameterRecord<string, string, string, string, string>, ReportInfo> a)
        {
            return a.First();
        }

        /// <summary>
        /// Passes an export entry only when TidalJig.GetExportedId is strictly positive, so ids of
        /// 0 or below, such as -1, are rejected.
        /// </summary>
        internal bool HasExportedParam(ParamExportInfo a)
        {
            return TidalJig.GetExportedId(a) > 0L;
        }

        /// <summary>
        /// Computes the same key as GetParameterKey, so both pairs of parameter selectors group
        /// parameters the same way: a parameter whose id value is 42 lands in group 42 under
        /// either.
        /// </summary>
        internal long GetParameterId(Parameter a)
        {
            return ElementIdValueReader.GetValue(ParamIdProvider.GetId(a));
        }

        internal long GetParameterGroupId(IGrouping<long, Parameter> a)
        {
            return InstanceHolder1395.GetGroupKey(a);
        }

        internal List<Parameter> GetParameterGroupList(IGrouping<long, Parameter> a)
        {
            return a.ToList();
        }

        internal long GetParameterKey(Parameter a)
        {
            return ElementIdValueReader.GetValue(ParamIdProvider.GetId(a));
        }

        internal long GetParameterGroupKey(IGrouping<long, Parameter> a)
        {
            return InstanceHolder1395.GetGroupKey(a);
        }

        internal List<Parameter> GetParameterGroupListCopy(IGrouping<long, Parameter> a)
        {
            return a.ToList();
        }
    }
}
