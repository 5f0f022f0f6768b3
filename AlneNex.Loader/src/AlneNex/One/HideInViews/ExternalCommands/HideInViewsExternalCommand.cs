/*
 * Non-sealed stub with manual transaction and regeneration; Execute forwards it under its full
 * name.
 */
using Autodesk.Revit.Attributes;
using AlneNex.Loader.Runtime;

namespace AlneNex.One.HideInViews.ExternalCommands;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class HideInViewsExternalCommand : ProxyExternalCommand;
