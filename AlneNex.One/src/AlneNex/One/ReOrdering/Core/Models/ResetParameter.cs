/*
 * Serializable parameter reference kept in a rule's ResetParameters.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models;


[Serializable]
public class ResetParameter
{
    #region Public Properties

    public long Id { get; set; }

    public string Name { get; set; }

    public bool IsBuiltIn => Id < 0;

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Negative ids mark built-in parameters, and those match by id. Others match by name, ignoring
    /// case under the current culture.
    /// </summary>
    public bool Matches(long id, string name)
    {
        return this.IsBuiltIn
            ? id == Id
            : string.Equals(name, Name, StringComparison.CurrentCultureIgnoreCase);
    }

    #endregion Public Methods
}
