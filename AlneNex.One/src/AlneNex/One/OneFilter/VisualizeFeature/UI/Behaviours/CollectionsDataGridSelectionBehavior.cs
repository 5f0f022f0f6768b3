/*
 * Closes the generic grid selection behavior over ElementsCollection so it can be attached as a
 * concrete type.
 */
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.UIBehaviours.Behaviors;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Behaviours
{
    public class CollectionsDataGridSelectionBehavior : DataGridSelectionBehavior<ElementsCollection> { }

}
