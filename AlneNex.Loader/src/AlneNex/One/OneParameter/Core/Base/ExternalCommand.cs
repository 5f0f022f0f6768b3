/*
 * Manual stub forwarded to the add-in's DiRoots.One.OneParameter.Core.Base.ExternalCommand.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.OneParameter.Core.Base;

[Transaction(TransactionMode.Manual)]
public sealed class ExternalCommand : ProxyExternalCommand;
