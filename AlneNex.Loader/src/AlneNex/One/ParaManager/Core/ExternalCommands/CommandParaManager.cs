/*
 * Manual-transaction stub forwarded to the add-in command with the same full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.ParaManager.Core.ExternalCommands;

[Transaction(TransactionMode.Manual)]
public sealed class CommandParaManager : ProxyExternalCommand;
