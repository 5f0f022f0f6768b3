/*
 * Where the filter tabs hand a request to Revit (written from its callers): the request goes to the
 * tabs' shared handler, RequestHandler, and one external event on that handler runs it.
 */
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.CommonLibrary.ExternalEvents;

namespace Support;

internal static class ExternalEventHandlerProvider
{
    private static ExternalEvent _event;

    internal static RequestHandler Handler => RequestHandler.CurrentInstancce;

    internal static ExternalEvent Event => _event ??= ExternalEvent.Create(RequestHandler.CurrentInstancce);

    internal static ExternalEvent ExternalEvent => Event;

    internal static RequestHandler GetHandler() => Handler;
}
