/*
 * Middle node of the tree, between an InstanceCategory parent and InstanceType children. Its
 * category name is the parent's name, and clearing passes down to each type.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.ReOrdering.Core.Interfaces;
using AlneNex.One.ReOrdering.Core.Models.Base;

namespace AlneNex.One.ReOrdering.Core.Models;

public class InstanceFamily : BaseElement, INavigatorItem
{
    #region Private Fields

    private bool _isDummy;

    #endregion Private Fields

    #region Public Properties

    public bool IsDummy { get => _isDummy; set => _isDummy = value; }

    public string CategoryName => Parent?.Name;

    public InstanceCategory Category => Parent as InstanceCategory;

    public IEnumerable<InstanceType> InstanceTypes => Children.Cast<InstanceType>();


    #endregion Public Properties

    #region Public Methods

    public void ClearSelectionAndActiveView()
    {
        // Cast throws if any child isn't an InstanceType.
        Children.Cast<InstanceType>().ToList().ForEach(f => f.ClearSelectionAndActiveView());
    }

    #endregion Public Methods
}
