/*
 * Implements a process-wide message bus. Subscribers register a handler keyed by subscriber,
 * context and message type in one static dictionary. Publish calls every stored handler whose
 * context matches and whose delegate is an Action<T>, synchronously on the publishing thread and
 * in no guaranteed order. Instance lazily creates the single object under a lock, while Dispose
 * and Reset empty the shared dictionary.
 */
using AlneNex.One.Commons;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Support;

/// <summary>
/// Thread-safe Singleton implementation of an EventAggregator, try to stick with the Interface instead of using this class directly
/// </summary>
internal class EventAggregator : IMessageBus, IDisposable
{
    private static EventAggregator _instance;
    private EventAggregator() { }

    /// <summary>
    /// Will create a new EventAggregator instance if one doesn't exist, otherwise it will return the existing instance
    /// </summary>
    internal static EventAggregator Instance
    {
        get
        {
            if (_instance == null)
            {
                // The second null check inside the lock ensures that two threads which both saw
                // null create only one instance.
                lock (_singletonLock)
                {
                    if (_instance == null)
                    {
                        _instance = new EventAggregator();
                    }
                }
            }
            return _instance;
        }
    }

    #region PRIVATE FIELDS
    private static readonly object _singletonLock = new();
    /// <summary>
    /// Static, so every instance, including one created after Dispose, shares the same
    /// subscriptions; each value is the handler delegate stored as object.
    /// </summary>
    private static readonly ConcurrentDictionary<Subscription, object> _subscribers = new();
    #endregion

    #region METHODS
    /// <summary>
    /// Remove all subscribers we have
    /// </summary>
    public void Reset()
    {
        _subscribers.Clear();
    }

    public void Subscribe<T>(object subscriber, Action<T> action)
    {
        Subscribe(subscriber, action, ThreadContext.Foreground);
    }

    public void Subscribe<T>(object subscriber, Action<T> action, object context)
    {
        Subscription record = new(subscriber, context, typeof(T));
        // TryAdd keeps the first handler: subscribing again with the same subscriber, context and
        // type leaves the original action in place.
        _subscribers.TryAdd(record, action);
    }

    public void Unsubscribe<T>(object subscriber)
    {
        Unsubscribe<T>(subscriber, ThreadContext.Foreground);
    }

    public void Unsubscribe<T>(object subscriber, object context)
    {
        Subscription record = new(subscriber, context, typeof(T));
        // Removal matches by Subscription equality, so the context must equal the one used when
        // subscribing.
        _subscribers.TryRemove(record, out _);
    }

    public void Publish<T>(T message)
    {
        Publish(message, ThreadContext.Foreground);
    }

    public void Publish<T>(T message, object context)
    {
        // A null context selects subscriptions whose context is ThreadContext.Foreground by
        // reference; any other context is matched with Equals.
        IEnumerable<KeyValuePair<Subscription, object>> matches = context == null
            ? _subscribers.Where(a => a.Key.Context == ThreadContext.Foreground)
            : _subscribers.Where(a => a.Key.Context != null && a.Key.Context.Equals(context));
        // Filtering uses the delegate's type, not the stored Type, so through delegate variance an
        // Action<object> handler also receives Publish<string> messages.
        var targets = matches.Select(a => a.Value).OfType<Action<T>>();
        foreach (var item in targets)
        {
            // If a handler throws, the remaining handlers are skipped and the exception reaches
            // the publisher.
            item(message);
        }
    }

    public void Dispose()
    {
        _subscribers.Clear();
        // Clearing the field lets the next Instance access create a fresh object.
        _instance = null;
    }
    #endregion

    #region EVENT TYPES
    public class Subscription : IEquatable<Subscription>
    {
        private readonly object _subscriber;
        private readonly object _context;
        private readonly Type _type;

        public Subscription(object subscriber, object context, Type type)
        {
            _subscriber = subscriber;
            _context = context;
            _type = type;
        }

        public object Subscriber => _subscriber;
        public object Context => _context;
        public Type Type => _type;

        #region EQUALITY
        public bool Equals(Subscription other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(_subscriber, other._subscriber) && Equals(_context, other._context) && Equals(_type, other._type);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Subscription)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three parts with the multiply-by-397 and xor pattern; null parts
                // count as 0, and unchecked lets the multiplication wrap on overflow instead of
                // throwing.
                var hashCode = (_subscriber != null ? _subscriber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_context != null ? _context.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_type != null ? _type.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(Subscription left, Subscription right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Subscription left, Subscription right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
    #endregion
}
