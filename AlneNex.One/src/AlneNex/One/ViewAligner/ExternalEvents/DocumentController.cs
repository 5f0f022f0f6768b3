/*
 * Hands the aligner's requests to the add-in's shared external event: SetHandler queues a request
 * and raising ExternalEvent lets the host run the queue in its API context.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;

namespace AlneNex.One.Revit.Revit;

public sealed class DocumentController
{
    private DocumentController()
    {
    }

    public static DocumentController Instance { get; } = new DocumentController();

    public static ExternalEvent ExternalEvent => RevitApplication.EventHandler;

    public void SetHandler(ExternalEventInfo handler) => GeneralFunction.RaiseEvent(ExternalEvent, handler);
}
