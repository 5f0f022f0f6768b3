/*
 * Hands a hide request over to Revit's API context. It builds an external-event handler that
 * carries the settings and the shared services, queues that handler and raises the external event,
 * then returns at once. The work runs later, when Revit calls the handler. Completion comes back
 * through the handler's TaskFinished event and is passed on to this provider's own TaskFinished
 * subscribers; a cancelled run comes back through TaskCanceled the same way.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Data.Models.Enums;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.Revit;
using Support;

namespace AlneNex.One.HideInViews.Services
{
    public class HideInViewsProvider : IHideInViewsProvider
    {
        public event TaskFinishedDelegate TaskFinished;

        public event TaskFinishedDelegate TaskCanceled;

        private readonly IProgressWindowService _progressWindowService;
        private readonly IReportingService _reportingService;
        private readonly ICustomLogger _customLogger;

        public HideInViewsProvider(
            IProgressWindowService progressWindowService,
            IReportingService reportingService,
            ICustomLogger customLogger)
        {
            _progressWindowService = progressWindowService;
            _reportingService = reportingService;
            _customLogger = customLogger;
        }

        public void Apply(HideInViewsSettings settings)
        {
            // A new handler is built for every request, so each one carries its own settings and
            // its own subscription.
            var hideEvent = new HideInViewsExternalEvent(_progressWindowService, _reportingService)
            {
                Settings = settings,
                Logger = _customLogger
            };

            // The subscription is made before the event is raised, so the finish signal cannot be
            // missed.
            hideEvent.TaskFinished += OnRevitTaskFinished;
            hideEvent.TaskCanceled += () => TaskCanceled?.Invoke();

            RevitController.Instance.ExternalEventManager.AddRequest(hideEvent);
            var er = RevitController.Instance.ExternalEvent.Raise();
        }

        private void OnRevitTaskFinished()
        {
            // Copying the delegate to a local first means that an unsubscribe happening between
            // the null check and the call cannot cause a null reference.
            var handler = TaskFinished;
            handler?.Invoke();
        }
    }
}
