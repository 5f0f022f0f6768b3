/*
 * Holds a single editable name, set from the constructor argument.
 */
namespace AlneNex.One.ReOrdering.Core.Models;

public class SelectionNamedItem(string name)
{
    #region Private Fields

    private string _name = name;

    #endregion Private Fields

    #region Public Properties

    public string Name { get => _name; set => _name = value; }

    #endregion Public Properties
}
