/*
 * Plain settings for one worksheet column: its index, width and hidden flag, all zero or false
 * until set.
 */
namespace AlneNex.One.Commons.Models
{
    public class ExcelColumn
    {
        private int _index;
        private double _width;
        private bool _hidden;

        public ExcelColumn()
        {

        }

        public int Index { get => _index; set => _index = value; }
        public double Width { get => _width; set => _width = value; }
        public bool Hidden { get => _hidden; set => _hidden = value; }
    }
}
