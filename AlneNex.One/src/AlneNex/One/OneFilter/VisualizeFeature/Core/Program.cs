/*
 * The Visualize tool's process-wide state (written from its caller, ContextEventHandler): the
 * visualize form, through which overrides are reset on views. Nothing in the code base sets the
 * form yet, so the handler finds none.
 */
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using Support;

namespace AlneNex.One.OneFilter.VisualizeFeature.Core
{
    internal static class Program
    {
        public static VisualizeControlViewModel VisualizeForm { get; set; }

        /// <summary>
        /// Clears the graphic overrides in the active view, as the form's own reset does (the reset
        /// handler with no view list), in the Revit API context the caller runs in. True when it
        /// committed.
        /// </summary>
        public static bool ResetOverridesOnViews(this VisualizeControlViewModel form, UIDocument uidoc)
        {
            var reset = new ResetOverridesHandler();
            reset.Apply(uidoc.Application);
            return reset.Success;
        }
    }
}
