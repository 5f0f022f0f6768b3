/*
 * The rest of ExternalEventDispatcher: the one dispatcher and its Revit external event, made at the
 * add-in's start (Initialize, in Revit's API context); Raise queues an action and raises the event,
 * AddHandler queues a unit of work (an ExternalEventInfo) to run with the session's UI application.
 */
using System;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Services;

namespace Support
{
    internal partial class ExternalEventDispatcher
    {
        internal static ExternalEvent ExternalEvent => externalEvent;

        internal static void Initialize()
        {
            Instance ??= new ExternalEventDispatcher();
            externalEvent ??= ExternalEvent.Create(Instance);
        }

        internal static ExternalEventRequest Raise(Action action)
        {
            Instance.actions.Add(action);
            return externalEvent.Raise();
        }

        internal void AddHandler(ExternalEventInfo handler)
        {
            actions.Add(() => handler.Execute(RevitService.CurrentUIApplication));
        }
    }
}
