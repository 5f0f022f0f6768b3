/*
 * Holds the two filters of one criterion; both start as new Filter instances, so they are non-null
 * unless a caller assigns null.
 */
#nullable disable
namespace AlneNex.One.OneFilter.LevelsFeature.Model;

public class FilterCriterion
{
    private Filter _filter1 = new Filter();

    private Filter _filter2 = new Filter();

    public Filter Filter1
    {
        get
        {
            return _filter1;
        }
        set
        {
            _filter1 = value;
        }
    }

    public Filter Filter2
    {
        get
        {
            return _filter2;
        }
        set
        {
            _filter2 = value;
        }
    }
}
