/*
 * Closes the generic DataGridSelectionBehavior over ElementsCollection, so that a concrete
 * behavior can be created and attached to a data grid.
 */
using AlneNex.One.UIBehaviours.Behaviors;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Behaviours
{
    public class CollectionsDataGridSelectionBehavior
     : DataGridSelectionBehavior<ElementsCollection>
    {
    }
}
