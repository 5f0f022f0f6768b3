/*
 * Stub with manual transaction and regeneration, forwarded to
 * DiRoots.One.OneFilter.ToggleSelectionManagerPaneCommand in the add-in.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.OneFilter;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public sealed class ToggleSelectionManagerPaneCommand : ProxyExternalCommand;
