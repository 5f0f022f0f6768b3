/*
 * Process-wide link between the add-in's windows and the host. It remembers the one main window a
 * tool has open, so a second run of the command activates that window instead of opening another;
 * the window's Closed event forgets it again. Work that must run in the host's API context is
 * queued with ExternalEventManager.AddRequest and then started with ExternalEvent.Raise(); both
 * hand over to the add-in's shared external event.
 */
using System.Windows;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;

namespace AlneNex.One.Revit;

public sealed class RevitController
{
    private static readonly RevitController _instance = new RevitController();

    private RevitController()
    {
    }

    public static RevitController Instance => _instance;

    /// <summary>
    /// The main window registered by SetMainView, or null when none is open.
    /// </summary>
    public Window UIDocumentMainView { get; private set; }

    public RequestManager ExternalEventManager { get; } = new RequestManager();

    /// <summary>
    /// The add-in's shared external event, which runs the queued requests.
    /// </summary>
    public ExternalEvent ExternalEvent => RevitApplication.EventHandler;

    public void SetMainView(Window mainView)
    {
        UIDocumentMainView = mainView;
        mainView.Closed += (sender, args) =>
        {
            if (ReferenceEquals(UIDocumentMainView, sender)) UIDocumentMainView = null;
        };
    }

    /// <summary>
    /// Queues requests for the shared external event.
    /// </summary>
    public sealed class RequestManager
    {
        internal RequestManager()
        {
        }

        public void AddRequest(ExternalEventInfo request) => GeneralFunction.RaiseEvent(RevitApplication.EventHandler, request);
    }
}
