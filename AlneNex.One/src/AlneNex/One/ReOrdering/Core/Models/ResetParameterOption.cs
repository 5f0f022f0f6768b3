/*
 * Selectable reset parameter entry with an id, a name, a display name and a group.
 */
namespace AlneNex.One.ReOrdering.Core.Models;

public class ResetParameterOption
{
    #region Private Fields

    private long _id;
    private string _name;
    private string _displayName;
    private string _groupName;

    #endregion Private Fields

    #region Public Properties

    public long Id { get => _id; set => _id = value; }

    public string Name { get => _name; set => _name = value; }

    public string DisplayName { get => _displayName; set => _displayName = value; }

    public string GroupName { get => _groupName; set => _groupName = value; }

    /// <summary>
    /// An entry with no GroupName is treated as a placeholder.
    /// </summary>
    public bool IsPlaceholder => GroupName is null;

    #endregion Public Properties
}
