/*
 * Decides whether a worksheet is the parameter-values sheet by passing its name and the literal
 * "ParamValues" to Singleton258.IsPropertyNamed. One check takes the Worksheet type and reads its
 * name through SingletonHolder1062. Two identical checks take XlsIO's IWorksheet and read its name
 * through DrawingOptions. Each check sits beside a static Func slot of the matching type.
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

        public static readonly ParamValueFilters2 DefaultParamValueFilters = ParamValueFiltersProvider.Create();

        internal bool HasParamValues(Worksheet a)
        {
            return Singleton258.IsPropertyNamed(SingletonHolder1062.GetWorksheetName(a), "ParamValues");
        }

        internal bool HasXlsParamValues(IWorksheet a)
        {
            return Singleton258.IsPropertyNamed(DrawingOptions.GetWorksheetName(a), "ParamValues");
        }

        internal bool HasXlsParamValuesCopy(IWorksheet a)
        {
            return Singleton258.IsPropertyNamed(DrawingOptions.GetWorksheetName(a), "ParamValues");
        }
    }
}
