/*
 * The add-in's one external event. Initialize creates it at start-up (the host allows that only in
 * an API context). Units of work (ExternalEventInfo) are queued with GeneralFunction.RaiseEvent and
 * the event is raised; when the host runs the handler it takes the queued units in order, gives
 * each the shared logger when it has none, and runs it. A unit that throws is logged and marked
 * unsuccessful, and the units after it still run.
 */
using System;
using System.Collections.Concurrent;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Core
{
    public static class RevitApplication
    {
        internal static readonly ConcurrentQueue<ExternalEventInfo> Queue = new ConcurrentQueue<ExternalEventInfo>();

        public static ExternalEvent EventHandler { get; private set; }

        public static void Initialize()
        {
            EventHandler ??= ExternalEvent.Create(new ExternalEventInfoHandler());
        }

        private sealed class ExternalEventInfoHandler : IExternalEventHandler
        {
            public void Execute(UIApplication app)
            {
                var logger = GeneralFunction.GetService<ICustomLogger>();
                while (Queue.TryDequeue(out var eventInfo))
                {
                    eventInfo.Logger ??= logger;
                    try
                    {
                        eventInfo.Execute(app);
                    }
                    catch (Exception ex)
                    {
                        eventInfo.IsSuccess = false;
                        logger?.Log(ex);
                    }
                }
            }

            public string GetName() => nameof(RevitApplication);
        }
    }
}
