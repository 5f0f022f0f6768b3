/*
 * The external event handler behind the filter tabs' view changes (written from its callers): a
 * tab places its request in Context and raises an external event on CurrentInstancce; when Revit
 * runs it, the request executes with the host UI application.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;

namespace AlneNex.One.OneFilter.CommonLibrary.ExternalEvents
{
    internal sealed class RequestHandler : IExternalEventHandler
    {
        internal static ExternalEventInfo Context { get; set; }

        internal static RequestHandler CurrentInstancce { get; } = new RequestHandler();

        internal void SetCommand(ExternalEventInfo request) => Context = request;

        internal void SetRequest(ExternalEventInfo request) => Context = request;

        public void Execute(UIApplication app) => Context?.Execute(app);

        public string GetName() => nameof(RequestHandler);
    }
}
