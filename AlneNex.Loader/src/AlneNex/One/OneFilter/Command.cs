/*
 * Stub DiRoots.One.OneFilter.Command; it shares a simple name with the ReOrdering stub but has a
 * distinct full name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.OneFilter;

[Transaction(TransactionMode.Manual)]
public sealed class Command : ProxyExternalCommand;
