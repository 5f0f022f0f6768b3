/*
 * Manual stub CommandSheetLink, forwarded to the add-in type with this full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.SheetLink;

[Transaction(TransactionMode.Manual)]
public sealed class CommandSheetLink : ProxyExternalCommand;
