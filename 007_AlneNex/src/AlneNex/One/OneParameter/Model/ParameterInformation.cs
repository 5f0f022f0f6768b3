/*
 * Wraps a parameter definition for list display, exposing its name and sources, a display name
 * built from the name and category names, a settable order index and a category membership check.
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

    public ParameterDefinition Definition
    {
        get => _paramDefinition;
        private set => _paramDefinition = value;
    }

    public string ParameterName => _paramDefinition.GetName();

    public Source ParameterSource => _paramDefinition.GetSource();
    
    public Enums.ParameterSource Type => _paramDefinition.GetParameterSource();

    /// <summary>
    /// A name Width with category names Walls gives "Width &lt;Walls&gt;".
    /// </summary>
    public string DisplayName => $"{ParameterName} <{Definition.CategoryNames}>";

    public int OrderIndex
    {
        get => _index;
        set => _index = value;
    }
    
    public bool CategoryExist(long catId)
    {
        return _paramDefinition.CategoryIds.Contains(catId);
    }
}
