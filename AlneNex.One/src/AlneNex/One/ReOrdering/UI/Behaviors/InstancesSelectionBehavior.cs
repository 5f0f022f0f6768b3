/*
 * Fixes DataGridSelectionBehavior to Instance, giving a non-generic type that tracks the instances
 * selected in a grid.
 */
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.UIBehaviours.Behaviors;


namespace AlneNex.One.ReOrdering.UI.Behaviors
{
    public class InstancesSelectionBehavior : DataGridSelectionBehavior<Instance>
    {
        public InstancesSelectionBehavior() { }
    }
}
