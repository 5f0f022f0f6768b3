/*
 * Records a border line style for each of a cell's four sides: top, right, bottom and left.
 */
namespace AlneNex.One.PanelLink.Models
{
    public class BorderLinestyle
    {
        public BorderLinestyle()
        {
        }

        public BorderLinestyles Top { get; set; }

        public BorderLinestyles Right { get; set; }

        public BorderLinestyles Bottom { get; set; }

        public BorderLinestyles Left { get; set; }
    }
}
