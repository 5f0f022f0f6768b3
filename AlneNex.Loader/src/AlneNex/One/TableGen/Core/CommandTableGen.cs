/*
 * Manual-transaction stub forwarded to the add-in's DiRoots.One.TableGen.Core.CommandTableGen.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.TableGen.Core;

[Transaction(TransactionMode.Manual)]
public sealed class CommandTableGen : ProxyExternalCommand;
