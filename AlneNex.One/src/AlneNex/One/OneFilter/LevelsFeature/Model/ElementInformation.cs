/*
 * Pairs a Revit element with a display name; the two are set independently and nothing here keeps
 * the name in step with the element. Populate, the element's id and UniqueId and the selection kind
 * are written from the condition set that lists levels and reference planes.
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

    /// <summary>0 for a level, 1 for a reference plane (the condition's title index).</summary>
    public int SelectionTye { get; set; }

    public long Id => Element.Id.Value;

    public string UniqueId => Element.UniqueId;

    public void Populate(Element element)
    {
        Element = element;
        Name = element.Name;
    }
}
