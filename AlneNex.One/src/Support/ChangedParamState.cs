/*
 * Picks out changes whose parameter has the ElementId value -1140324. It follows each change to
 * its parameter through SingletonHolder218 and then to that parameter's id; every other change
 * fails the filter.
 */
using System;
using AlneNex.One.SheetLink.Models;

namespace Support;

internal static class ChangedParamState
{
    [Serializable]
    internal sealed class ChangedParamFilters
    {
        public static Func<ChangedColumns, bool> IsTargetChangedParam;

        public static readonly ChangedParamFilters DefaultChangedParamFilters = SheetSlot287.CreateChangedParamFilters();

        internal bool IsChangedParamMatch(ChangedColumns a)
        {
            return ElementIdValueReader.GetValue(ParamIdProvider.GetId(SingletonHolder218.GetParameter(a))) == -1140324L;
        }
    }
}
