/*
 * Runs queued parameterless actions when Revit raises the external event, so they execute in
 * Revit's API context. It then notifies ExceptionRaised subscribers once and clears both the
 * subscribers and the queue, which makes each raise one-shot.
 */
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Support
{
    // It's a parameterless external event handler.
    // In the `Execute` method, it invokes each queued action without parameters.
    internal partial class ExternalEventDispatcher: IExternalEventHandler
    {
        private static ExternalEvent externalEvent;
		private readonly List<Action> actions = [];
        private EventHandler<Exception> exceptionRaised;
		private string name = "Generic External Event";
		private static ExternalEventDispatcher instance;

		/// <summary>
		/// Add and remove use a compare-exchange retry loop. The loop rereads the field, combines
		/// or removes the delegate, and swaps it in only if no other thread changed it meanwhile,
		/// so concurrent subscriptions are not lost.
		/// </summary>
		internal event EventHandler<Exception> ExceptionRaised
        {
            add
            {
                EventHandler<Exception> eventHandler = exceptionRaised;
                EventHandler<Exception> value2;
                do
                {
                    value2 = eventHandler;
                    EventHandler<Exception> value3 = (EventHandler<Exception>)Delegate.Combine(value2, value);
                    eventHandler = Interlocked.CompareExchange(ref exceptionRaised, value3, value2);	
                }
				while ((object)eventHandler != value2);
			}
            remove
            {
                EventHandler<Exception> eventHandler = exceptionRaised;
                EventHandler<Exception> value2;
                do
                {
                    value2 = eventHandler;
                    EventHandler<Exception> value3 = (EventHandler<Exception>)Delegate.Remove(value2, value);
                    eventHandler = Interlocked.CompareExchange(ref exceptionRaised, value3, value2);
                }
				while ((object)eventHandler != value2);
			}
        }

        internal static ExternalEventDispatcher Instance
        {
            get => instance;
            private set => instance = value;
        }

        internal string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Every action runs even when an earlier one throws, and only the last exception is kept.
        /// Subscribers are called even when no action failed, with a null exception, so they must
        /// check for null.
        /// </summary>
        public void Execute(UIApplication app)
        {
            Exception ex = null;
			foreach (var act in actions)
            {
                try
                {
					act?.Invoke();
				}
                catch (Exception ex2)
                {
                    ex = ex2;
                }
            }
			EventHandler<Exception> eventHandler = exceptionRaised;
            if (eventHandler != null)
            {
                eventHandler(this, ex);
            }
            // Subscribers are dropped after each run and must subscribe again before the next
            // raise.
            exceptionRaised = null;
            // Clearing the queue stops the same actions from running again on the next raise.
            actions.Clear();
        }

        public string GetName()
        {
            return Name;
        }
	}
}
