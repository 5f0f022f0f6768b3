/*
 * Manual-transaction stub forwarded to the add-in's DiRoots.One.PointKit.RedoCommand.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.PointKit;

[Transaction(TransactionMode.Manual)]
public sealed class RedoCommand : ProxyExternalCommand;
