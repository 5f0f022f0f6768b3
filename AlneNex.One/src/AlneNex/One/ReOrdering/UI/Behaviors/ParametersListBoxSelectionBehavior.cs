/*
 * Names a ListBoxSelectionBehavior subtype that the rules window attaches to both of its parameter
 * lists.
 */
using AlneNex.One.UIBehaviours.Behaviors;


namespace AlneNex.One.ReOrdering.UI.Behaviors
{
    public class ParametersListBoxSelectionBehavior<T> : ListBoxSelectionBehavior<T>
    {
        public ParametersListBoxSelectionBehavior() { }
    }
}
