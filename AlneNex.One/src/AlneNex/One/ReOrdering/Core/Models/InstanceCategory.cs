/*
 * Top node of the tree, with InstanceFamily children and a list of category type strings. Clearing
 * walks through the families and types to reset every instance's selection and active-view flags.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.ReOrdering.Core.Interfaces;
using AlneNex.One.ReOrdering.Core.Models.Base;
using AlneNex.One.ReOrdering.Core.Models.Enums;


namespace AlneNex.One.ReOrdering.Core.Models;

public class InstanceCategory : BaseElement, INavigatorItem
{
    #region Private Fields

    private List<string> _catType;

    #endregion Private Fields

    #region Public Properties

    public List<string> CatType { get => _catType; set => _catType = value; }

    /// <summary>
    /// The discipline the navigators' discipline filter compares with.
    /// </summary>
    public Disciplines Discipline { get; set; } = Disciplines.General;

    public IEnumerable<InstanceFamily> Families => Children.Cast<InstanceFamily>();

    /// <summary>
    /// Every instance below the category, family by family and type by type.
    /// </summary>
    public IEnumerable<Instance> Instances => Families.SelectMany(f => f.InstanceTypes).SelectMany(t => t.Instances);

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Checks or unchecks the category.
    /// </summary>
    public void UpdateOrder(bool isChecked) => IsChecked = isChecked;

    public void ClearSelectionAndActiveView()
    {
        Children.Cast<InstanceFamily>().ToList().ForEach(f => f.ClearSelectionAndActiveView());
    }

    #endregion Public Methods
}
