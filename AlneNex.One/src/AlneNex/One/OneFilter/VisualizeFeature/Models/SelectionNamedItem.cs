/*
 * Pairs an integer enumeration value with a display name, both set by the constructor.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    public class SelectionNamedItem
    {
        public SelectionNamedItem(int enumValue, string name)
        {
            EnumValue = enumValue;
            Name = name;
        }
        public string Name { get; set; }
        public int EnumValue { get; set; }
    }
}
