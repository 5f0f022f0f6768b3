/*
 * Orders health rows by status, then by number of findings, ascending or descending, for the
 * health grid's custom sort.
 */
using System.Collections;
using AlneNex.One.FamilyReviser.FamilyReviser.Enums;

namespace AlneNex.One.FamilyReviser.Models
{
    public class SortCriterion : IComparer
    {
        private readonly bool _ascending;

        public SortCriterion(bool ascending)
        {
            _ascending = ascending;
        }

        /// <summary>
        /// A row not yet checked sorts as a valid one without findings.
        /// </summary>
        public int Compare(object x, object y)
        {
            var a = (x as FamilyTypeInfo)?.FamilyHealth;
            var b = (y as FamilyTypeInfo)?.FamilyHealth;
            int result = (a?.Health ?? FamilyHealthStatus.Valid).CompareTo(b?.Health ?? FamilyHealthStatus.Valid);
            if (result == 0) result = (a?.HealthValue ?? 0).CompareTo(b?.HealthValue ?? 0);
            return _ascending ? result : -result;
        }
    }
}
