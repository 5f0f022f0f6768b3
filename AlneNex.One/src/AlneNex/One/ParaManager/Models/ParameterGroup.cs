/*
 * A serializable list entry for a parameter group that starts with a width of 20 and shows its
 * Subset in brackets after its Value.
 */
using System;
using AlneNex.One.ParaManager.Core.Base;

namespace AlneNex.One.ParaManager.Models
{
    [Serializable]
    public partial class ParameterGroup : CmbBase
    {
        public ParameterGroup()
        {
            Width = 20;
        }

        /// <summary>
        /// For example, a Value of A with a Subset of B displays as A (B), and an empty Subset
        /// shows just A.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(Subset)
                    ? Value
                    : $"{Value}" + @" (" + $"{Subset}" + @")";

        public string FileName { get; set; }

        public bool IsHidden { get; set; }

        public bool IsAll { get; set; }

        public int ShortIndex { get; set; }

        public int GroupType { get; set; }

        /// <summary>
        /// Only the runtime type and Value decide equality and hashing, so groups that differ only
        /// in FileName or Subset count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is not null && GetType() == obj.GetType() && Value == ((CmbBase)obj).Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
