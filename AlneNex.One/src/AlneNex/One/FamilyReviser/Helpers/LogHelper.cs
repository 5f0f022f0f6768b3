/*
 * The family tool's logger: the add-in's registered logger, which the main window also hands to
 * its base window.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.FamilyReviser.Helpers
{
    internal static class LogHelper
    {
        internal static ICustomLogger Logger => GeneralFunction.GetService<ICustomLogger>();
    }
}
