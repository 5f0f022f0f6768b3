/*
 * Stub with manual transaction and regeneration, forwarded to the add-in command with the same
 * full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.ViewAligner.ExternalCommands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public sealed class ViewAlignerExternalCommand : ProxyExternalCommand;
