/*
 * Fixes DataGridSelectionBehavior to ViewElement, giving a non-generic type that tracks the views
 * selected in a grid.
 */
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.UIBehaviours.Behaviors;


namespace AlneNex.One.ReOrdering.UI.Behaviors
{
    public class ViewsSelectionBehavior : DataGridSelectionBehavior<ViewElement>
    {
        public ViewsSelectionBehavior() { }
    }
}
