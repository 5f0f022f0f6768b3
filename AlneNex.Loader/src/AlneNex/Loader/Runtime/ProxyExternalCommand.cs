/*
 * Base class for the command stubs that Revit registers: every run is forwarded to HostBridge,
 * which finds the add-in command by the stub's full name.
 */
using AddinHost;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.Loader.Runtime;

/// <summary>
/// Proxy <see cref="IExternalCommand"/>: each <see cref="IExternalCommand.Execute"/> loads the type with this instance's <see cref="Type.FullName"/> from the add-in in the isolated
/// context and forwards arguments. Commands can use ordinary attributes (e.g. <see cref="TransactionAttribute"/>) for Revit’s manifest.
/// </summary>
public abstract class ProxyExternalCommand : IExternalCommand
{
    protected ProxyExternalCommand()
    {
    }

    /// <inheritdoc />
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        // GetType() yields the concrete subclass, not this abstract class, so each stub forwards
        // under its own namespace and name.
        return HostBridge.ExecuteCommand(GetType(), commandData, ref message, elements);
    }
}
