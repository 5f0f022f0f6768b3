/*
 * Command stub with manual transaction and regeneration, forwarded to the add-in by full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.SectionBox.ExternalCommands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public sealed class SectionBoxExternalCommand : ProxyExternalCommand;
