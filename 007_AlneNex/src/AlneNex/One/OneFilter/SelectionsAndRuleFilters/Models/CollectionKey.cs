/*
 * Value-type key for one group of elements; default struct equality compares all four of its
 * fields.
 */
namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    public struct CollectionKey
    {
        public string CategoryName { get; set; }
        public long CategoryId { get; set; }
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
    }
}
