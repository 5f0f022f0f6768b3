/*
 * The behaviours the filter window attaches (written from its caller, the window, which removes the
 * view window's activation behaviour when it closes).
 */
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.OneFilter
{
    internal static class BehaviorUtility
    {
        internal static Behavior ViewWindowActivationBehavior { get; private set; }

        /// <summary>Detaches the behaviour from the object it is attached to, when there is one.</summary>
        internal static void Remove(Behavior behavior) => behavior?.Detach();
    }
}
