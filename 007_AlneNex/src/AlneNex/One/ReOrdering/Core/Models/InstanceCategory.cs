/*
 * Top node of the tree, with InstanceFamily children and a list of category type strings. Clearing
 * walks through the families and types to reset every instance's selection and active-view flags.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.ReOrdering.Core.Interfaces;
using AlneNex.One.ReOrdering.Core.Models.Base;

namespace AlneNex.One.ReOrdering.Core.Models;

public class InstanceCategory : BaseElement, INavigatorItem
{
    #region Private Fields

    private List<string> _catType;

    #endregion Private Fields

    #region Public Properties

    public List<string> CatType { get => _catType; set => _catType = value; }

    #endregion Public Properties

    #region Public Methods

    public void ClearSelectionAndActiveView()
    {
        Children.Cast<InstanceFamily>().ToList().ForEach(f => f.ClearSelectionAndActiveView());
    }

    #endregion Public Methods
}
