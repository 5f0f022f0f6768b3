/*
 * Command stub forwarded by full name to the add-in, with manual transaction and manual
 * regeneration.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace SelectionsManager.Commands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public sealed class RegisterSelectionsManagerCommand : ProxyExternalCommand;
