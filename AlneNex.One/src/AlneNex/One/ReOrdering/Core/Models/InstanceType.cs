/*
 * Lowest grouping node, holding Instance children under a family. Its category name comes from two
 * levels up.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.ReOrdering.Core.Interfaces;
using AlneNex.One.ReOrdering.Core.Models.Base;

namespace AlneNex.One.ReOrdering.Core.Models;

public class InstanceType : BaseElement, INavigatorItem
{
    #region Public Properties

    public string CategoryName => Parent?.Parent?.Name;

    public InstanceFamily Family => Parent as InstanceFamily;

    public IEnumerable<Instance> Instances => Children.Cast<Instance>();


    #endregion Public Properties

    #region Public Methods

    public void ClearSelectionAndActiveView()
    {
        // Both flags are reset on every child, and any child that isn't an Instance makes the Cast
        // throw.
        Children.Cast<Instance>().ToList().ForEach(i =>
        {
            i.IsSelected = false;
            i.IsInActiveView = false;
        });
    }

    #endregion Public Methods
}
