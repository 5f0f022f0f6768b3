/*
 * Named selection entry in the element tree, created with its name and id.
 */
using AlneNex.One.ReOrdering.Core.Models.Base;

namespace AlneNex.One.ReOrdering.Core.Models;

public class SavedSelection : BaseElement
{
    #region Public Constructors

    public SavedSelection(string name, long id)
    {
        Name = name;
        Id = id;
    }

    #endregion Public Constructors
}
