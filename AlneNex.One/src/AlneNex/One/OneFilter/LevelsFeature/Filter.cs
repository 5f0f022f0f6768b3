/*
 * Holds one range bound: the selection kind, the chosen element's id and the comparison applied.
 */
using AlneNex.One.OneFilter.LevelsFeature.Enums;

namespace AlneNex.One.OneFilter.LevelsFeature
{
    public class Filter
    {
        public Filter()
        {

        }

        public int SelectionTye { get; set; }
        public long SelectedElementId { get; set; }
        public LevelValueFilter Condition { get; set; }

    }
}
