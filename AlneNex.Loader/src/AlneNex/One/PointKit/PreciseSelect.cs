/*
 * Manual-transaction stub forwarded to the add-in's DiRoots.One.PointKit.PreciseSelect.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.PointKit;

[Transaction(TransactionMode.Manual)]
public sealed class PreciseSelect : ProxyExternalCommand;
