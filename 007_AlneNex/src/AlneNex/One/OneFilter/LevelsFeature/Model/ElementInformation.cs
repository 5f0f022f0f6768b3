/*
 * Pairs a Revit element with a display name; the two are set independently and nothing here keeps
 * the name in step with the element.
 */
#nullable disable
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.LevelsFeature.Model;

public class ElementInformation
{
    private Element _element;

    private string _name;

    public Element Element
    {
        get
        {
            return _element;
        }
        set
        {
            _element = value;
        }
    }

    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }
}
