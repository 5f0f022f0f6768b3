/*
 * Marks a block of cells by its first and last row and column, and flags whether it is merged.
 */
namespace AlneNex.One.PanelLink.Models
{
    public class MergedCells
    {
        public MergedCells()
        {
        }

        public int FinalColumn { get; set; }

        public int FinalRow { get; set; }

        public int InitialColumn { get; set; }

        public int InitialRow { get; set; }

        public bool IsMerged { get; set; }
    }
}
