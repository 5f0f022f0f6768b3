/*
 * Read-only transaction stub forwarded to the add-in command with the identical full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace SelectionsManager.Commands;

[Transaction(TransactionMode.ReadOnly)]
public sealed class MonitorOnIdlingCommand : ProxyExternalCommand;
