/*
 * Wraps a parameter definition for list display, exposing its name and sources, a display name
 * built from the name and category names, a settable order index set by source, and a category
 * membership check.
 */
using AlneNex.One.OneParameter.Enums;

namespace AlneNex.One.OneParameter.Model;

public class ParameterInformation
{
    private ParameterDefinition _paramDefinition;
    private int _index;

    public ParameterInformation()
    {
    }

    public ParameterInformation(ParameterDefinition definition)
    {
        _paramDefinition = definition;
    }

    public ParameterDefinition ParameterDefinition
    {
        get => _paramDefinition;
        private set => _paramDefinition = value;
    }

    public string ParameterName => _paramDefinition.Name;

    public Source ParameterSource => _paramDefinition.Source;
    
    public Enums.ParameterSource Type => _paramDefinition.ParameterSource;

    /// <summary>
    /// A name Width with category names Walls gives "Width &lt;Walls&gt;".
    /// </summary>
    public string DisplayName => $"{ParameterName} <{ParameterDefinition.CategoryNames}>";

    public int OrderIndex
    {
        get => _index;
        set => _index = value;
    }
    
    public bool CategoryExist(long catId)
    {
        return _paramDefinition.ParentCategoryIds.Contains(catId);
    }

    /// <summary>
    /// Puts the parameters of the given source first: their OrderIndex becomes 0, the others' 1.
    /// </summary>
    public void SortOrder(Enums.ParameterSource source)
    {
        OrderIndex = Type == source ? 0 : 1;
    }
}
