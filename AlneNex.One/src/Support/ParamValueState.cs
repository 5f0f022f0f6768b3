/*
 * Decides whether a worksheet is the parameter-values sheet: its name is the literal
 * "ParamValues". One check takes the Worksheet type, two identical checks take XlsIO's IWorksheet.
 * Each check sits beside a static Func slot of the matching type.
 */
using System;
using AlneNex.One.Commons.Models;
using Syncfusion.XlsIO;

namespace Support;

internal static class ParamValueState
{
    internal static string paramValuesSheetName;

    [Serializable]
    internal sealed class ParamValueFilters2
    {
        public static Func<Worksheet, bool> HasParamValuesSheet;

        public static Func<IWorksheet, bool> HasXlsParamValuesSheet;

        public static Func<IWorksheet, bool> HasParamValuesXlsSheetCopy;

        public static readonly ParamValueFilters2 DefaultParamValueFilters = new ParamValueFilters2();

        internal bool HasParamValues(Worksheet a)
        {
            return a.Name == "ParamValues";
        }

        internal bool HasXlsParamValues(IWorksheet a)
        {
            return a.Name == "ParamValues";
        }

        internal bool HasXlsParamValuesCopy(IWorksheet a)
        {
            return a.Name == "ParamValues";
        }
    }
}
