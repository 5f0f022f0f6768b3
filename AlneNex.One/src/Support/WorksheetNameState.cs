/*
 * Supplies two selectors for XlsIO workbooks: one reads a worksheet's name, and one returns a List of IName unchanged so it can be used
 * wherever an IEnumerable is expected.
 */
using System;
using System.Collections.Generic;
using Syncfusion.XlsIO;

namespace Support;

internal static class WorksheetNameState
{
    [Serializable]
    internal sealed class WorksheetNameSelectors
    {
        public static Func<IWorksheet, string> SelectWorksheetName;

        public static Func<List<IName>, IEnumerable<IName>> NameListSelector;

        public static readonly WorksheetNameSelectors DefaultWorksheetNameSelectors = new WorksheetNameSelectors();

        internal string GetWorksheetName(IWorksheet a)
        {
            return a.Name;
        }

        internal IEnumerable<IName> AsNameEnumerable(List<IName> a)
        {
            return a;
        }
    }
}
