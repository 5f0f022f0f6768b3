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

        // The names the selection lists group by; they read and write the fields above, so equality
        // stays on those four.
        public string Category { get => CategoryName; set => CategoryName = value; }
        public string Family { get => FamilyName; set => FamilyName = value; }
        public string Type { get => TypeName; set => TypeName = value; }
    }
}
