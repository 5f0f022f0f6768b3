/*
 * Plain settings for one worksheet row: its index, height and hidden flag, all zero or false until
 * set.
 */
namespace AlneNex.One.Commons.Models
{
    public class ExcelRow
    {
        private int _index;
        private double _height;
        private bool _hidden;

        public ExcelRow()
        {

        }

        public int Index { get => _index; set => _index = value; }
        public double Height { get => _height; set => _height = value; }
        public bool Hidden { get => _hidden; set => _hidden = value; }
    }
}
