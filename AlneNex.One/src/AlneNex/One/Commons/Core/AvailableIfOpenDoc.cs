/*
 * Partial command-availability class for Revit; this part adds only a public parameterless
 * constructor.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons.Core
{
    public sealed partial class AvailableIfOpenDoc : IExternalCommandAvailability
    {
        public AvailableIfOpenDoc()
        {
        }
    }
}
