/*
 * Raises CommandEnded once, after the host has gone idle for the second time since the monitor was
 * created. The constructor subscribes to Idling, and the handler lets the first idle pass. On the
 * second idle it detaches itself and fires the event, so it never fires again.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using System;

namespace AlneNex.One.Commons.Core
{
    public class RevitCommandEndedMonitor
    {
        readonly UIApplication _revituiApplication;
        event EventHandler CommandEndedInvoked;
        bool _isDialog;

        public RevitCommandEndedMonitor(UIApplication revituiApplication)
        {
            _revituiApplication = revituiApplication;
            // Starts true so that the first Idling call is skipped and only the second one ends
            // the wait.
            _isDialog = true;
            _revituiApplication.Idling +=
               new EventHandler<IdlingEventArgs>(
                   revit_idling);
        }

        /// <summary>
        /// Detaching with a new delegate still works, because .NET delegates compare equal when
        /// they share the same target and method.
        /// </summary>
        void revit_idling(
           object sender,
           IdlingEventArgs e)
        {
            // Handle 'stuck' dialog box, if at all possible:

            if (_isDialog)
            {
                _isDialog = false;
                return;
            }

            // Detach idling event handler:
            _revituiApplication.Idling -=
               new EventHandler<IdlingEventArgs>(
                   revit_idling);

            // Raise command ended event:
            OnCommandEnded();
        }

        /// <summary>
        /// Explicit accessors forward to the private event, so only this class can raise it.
        /// </summary>
        public event EventHandler CommandEnded
        {
            add { CommandEndedInvoked += value; }
            remove { CommandEndedInvoked -= value; }
        }

        /// <summary>
        /// Virtual, so subclasses can change or extend how the event is raised.
        /// </summary>
        protected virtual void OnCommandEnded()
        {
            CommandEndedInvoked?.Invoke(this, EventArgs.Empty);
        }

        
    }
}
