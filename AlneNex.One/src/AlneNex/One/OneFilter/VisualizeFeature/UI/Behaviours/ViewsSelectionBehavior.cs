/*
 * Concrete grid selection behavior for ViewElement rows, closing the generic base.
 */
using AlneNex.One.UIBehaviours.Behaviors;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Behaviours
{
    public class ViewsSelectionBehavior : DataGridSelectionBehavior<AlneNex.One.Commons.VisualizeFeature.Models.ViewElement>
    { }
}
