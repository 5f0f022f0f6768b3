/*
 * The selections the tabs offer (written from its callers): a selection registered here joins the
 * process-wide list of saved selections that SelectionInfo keeps.
 */
using AlneNex.One.OneFilter.CommonLibrary.Models;

namespace Support
{
    internal sealed class ActiveSelectionRegistry
    {
        internal static ActiveSelectionRegistry Instance { get; } = new ActiveSelectionRegistry();

        internal void Register(SelectionInfo selection) => SelectionInfo.SavedSelections.Add(selection);
    }
}
