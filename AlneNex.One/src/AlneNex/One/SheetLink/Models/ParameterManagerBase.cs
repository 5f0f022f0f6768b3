/*
 * Base of the tool's parameter lists: it remembers, for the whole session, the parameters already
 * written as columns (ExportedOtherParameterNames), so that a name repeated in a later export keeps
 * the number it was given first (see ParamNameGroupUniqueHandler).
 */
using System.Collections.Generic;
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.SheetLink.Models
{
    public abstract class ParameterManagerBase : ViewModelBase
    {
        public List<ParamNameGroupUniqueHandler> ExportedOtherParameterNames { get; } = new List<ParamNameGroupUniqueHandler>();

        /// <summary>Empties the lists of parameters offered and chosen.</summary>
        public abstract void ResetValue();
    }

    /// <summary>
    /// Two recorded columns are the same when they stand for the same parameter under the same
    /// name: name, id, source, storage and field type all equal.
    /// </summary>
    public class GroupUniqueComparer : IEqualityComparer<ParamNameGroupUniqueHandler>
    {
        public bool Equals(ParamNameGroupUniqueHandler x, ParamNameGroupUniqueHandler y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null) return false;
            return x.Name == y.Name && x.Id == y.Id && x.OtherParamType == y.OtherParamType
                && x.StorageType == y.StorageType && x.FieldType == y.FieldType;
        }

        public int GetHashCode(ParamNameGroupUniqueHandler obj) => (obj.Name, obj.Id, obj.OtherParamType).GetHashCode();
    }
}
