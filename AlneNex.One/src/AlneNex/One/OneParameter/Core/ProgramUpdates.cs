/*
 * The parameter tool's slot on the add-in's one external event (RevitApplication.EventHandler,
 * made at start-up; written from the view model that sets a handler and raises the event). Setting
 * EventHandler.Handler queues the slot once; when the host runs the event the slot runs the
 * handler it holds then, so of several handlers set before that only the last one runs.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;

namespace AlneNex.One.OneParameter
{
    internal static class ProgramUpdates
    {
        internal static UpdateSlot EventHandler { get; } = new UpdateSlot();

        internal static ExternalEvent ExternalEvent => RevitApplication.EventHandler;

        internal sealed class UpdateSlot : ExternalEventInfo
        {
            private ExternalEventInfo _handler;
            private bool _queued;

            public ExternalEventInfo Handler
            {
                get => _handler;
                set
                {
                    _handler = value;
                    if (_queued) return;
                    GeneralFunction.RaiseEvent(RevitApplication.EventHandler, this);
                    _queued = true;
                }
            }

            public override void Execute(UIApplication app)
            {
                _queued = false;
                var handler = _handler;
                if (handler == null) return;
                handler.Logger ??= Logger;
                handler.Execute(app);
            }
        }
    }
}
