/*
 * Manual stub whose full name, DiRoots.One.ReOrdering.Command, keeps it apart from the other
 * Command stubs.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.ReOrdering;

[Transaction(TransactionMode.Manual)]
public sealed class Command : ProxyExternalCommand
{
}
