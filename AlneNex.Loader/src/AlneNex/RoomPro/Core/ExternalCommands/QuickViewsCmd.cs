/*
 * Manual-transaction stub; the class name QuickViewsCmd, not the file name, must match the add-in
 * type.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.RoomPro.Core.ExternalCommands;

[Transaction(TransactionMode.Manual)]
public sealed class QuickViewsCmd : ProxyExternalCommand;
