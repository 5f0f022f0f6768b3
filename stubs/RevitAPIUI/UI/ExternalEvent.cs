// Revit API stand-in (host program): a request to run a handler in the API context. Here Raise runs it at once.
// ExternalEvent.Application is the session handed to the handlers: each new UIApplication sets it (the last
// made is the session); a test may also set it. Raise() then calls handler.Execute(ExternalEvent.Application)
// before it returns and answers Accepted; with no session set it answers Denied and runs nothing.
using System;

namespace Autodesk.Revit.UI
{
    public class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler handler;
        private ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        /// <summary>The session whose handlers run (set by each new UIApplication).</summary>
        public static UIApplication Application { get; set; }

        public bool IsPending => false;
        public int RaiseCount { get; private set; }

        public static ExternalEvent Create(IExternalEventHandler handler) =>
            new ExternalEvent(handler ?? throw new Exceptions.ArgumentNullException(nameof(handler)));
        public static ExternalEvent CreateJournalable(IExternalEventHandler handler) => Create(handler);

        public ExternalEventRequest Raise()
        {
            if (Application == null) return ExternalEventRequest.Denied;
            RaiseCount++;
            handler.Execute(Application);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { }
    }
}
