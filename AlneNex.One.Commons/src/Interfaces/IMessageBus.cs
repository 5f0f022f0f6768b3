/*
 * The add-in's message bus (EventAggregator): handlers subscribe per subscriber, context and
 * message type, and a published message reaches the handlers of its type in its context.
 * ThreadContext.Foreground is the context when none is given.
 */
using System;

namespace AlneNex.One.Commons
{
    public interface IMessageBus
    {
        void Reset();
        void Subscribe<T>(object subscriber, Action<T> action);
        void Subscribe<T>(object subscriber, Action<T> action, object context);
        void Unsubscribe<T>(object subscriber);
        void Unsubscribe<T>(object subscriber, object context);
        void Publish<T>(T message);
        void Publish<T>(T message, object context);
    }

    public static class ThreadContext
    {
        public static readonly object Foreground = new object();
    }
}
