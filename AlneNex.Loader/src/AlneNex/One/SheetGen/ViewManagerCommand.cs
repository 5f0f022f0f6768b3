/*
 * Manual-transaction stub forwarded to the add-in's DiRoots.One.SheetGen.ViewManagerCommand.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.SheetGen;

[Transaction(TransactionMode.Manual)]
public sealed class ViewManagerCommand : ProxyExternalCommand;
