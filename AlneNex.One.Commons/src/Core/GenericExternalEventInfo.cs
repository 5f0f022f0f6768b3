/*
 * Runs an arbitrary delegate through the shared RevitApplication.EventHandler. Raise packs the
 * action and an optional completion callback into an instance, hands it over with
 * GeneralFunction.RaiseEvent, and then raises the handler.
 */
using Autodesk.Revit.UI;

using System;

namespace AlneNex.One.Commons.Core
{
    public class GenericExternalEventInfo : ExternalEventInfo
    {
        protected Action<UIApplication> ActionToRun;
        protected Action TaskFinised;

        public override void Execute(UIApplication app)
        {
            // The callback runs only after the action returns, so an exception from the action
            // skips it.
            ActionToRun?.Invoke(app);
            TaskFinised?.Invoke();
        }

        public static void Raise(Action<UIApplication> action, Action taskFinised = null)
        {
            GenericExternalEventInfo eventInfo = new GenericExternalEventInfo();
            eventInfo.ActionToRun = action;
            eventInfo.TaskFinised = taskFinised;

            Raise(eventInfo);
        }


        /// <summary>
        /// Every call, including the postable-command subclass, goes through the one shared
        /// RevitApplication.EventHandler.
        /// </summary>
        public static void Raise(GenericExternalEventInfo eventInfo)
        {
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, eventInfo);
            RevitApplication.EventHandler.Raise();
        }
    }
}
