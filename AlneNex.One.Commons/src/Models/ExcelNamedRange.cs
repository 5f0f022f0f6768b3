/*
 * Pairs a name with a MergeRange block of cells; both stay null until set.
 */
namespace AlneNex.One.Commons.Models
{
    public class ExcelNamedRange
    {
        private string _name;
        private MergeRange _range;

        public ExcelNamedRange()
        {

        }

        public string Name { get => _name; set => _name = value; }
        public MergeRange Range { get => _range; set => _range = value; }
    }
}
