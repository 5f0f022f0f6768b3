/*
 * Id and name pair for a view, where Id holds the numeric element id so an ElementId can be
 * rebuilt.
 */
namespace AlneNex.One.SectionBox.Models;

public class ViewInfo
{
    #region Properties

    private long _id;
    private string _name;
    #endregion Properties

    public long Id
    {
        get => _id;
        set => _id = value;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }
}
