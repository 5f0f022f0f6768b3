using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.Licensing.UI
{
    /// <summary>
    /// A class that can exchange messages between registered viewmodels.
    /// </summary>
    public class Messenger : IMessenger
    {
        private readonly Dictionary<Type, List<Delegate>> _subscriptions = new Dictionary<Type, List<Delegate>>();

        public void Register<TMessage>(Action<TMessage> action)
        {
            var messageType = typeof(TMessage);
            if (!_subscriptions.ContainsKey(messageType))
            {
                _subscriptions[messageType] = new List<Delegate>();
            }

            _subscriptions[messageType].Add(action);
        }

        public void Unregister<TMessage>(Action<TMessage> action)
        {
            var messageType = typeof(TMessage);
            if (_subscriptions.TryGetValue(messageType, out var value))
            {
                value.Remove(action);
                if (value.Count == 0)
                {
                    _subscriptions.Remove(messageType);
                }
            }
        }

        public void Unregister(object owner)
        {
            foreach (var subscription in _subscriptions)
            {
                var handlers = subscription.Value;

                // Remove handlers owned by the specific owner
                handlers.RemoveAll(action => action.Target == owner);
            }

            // Clean up empty subscription lists
            var emptyMessageTypes = _subscriptions
                .Where(kvp => kvp.Value.Count == 0)
                .Select(kvp => kvp.Key)
                .ToList();

            foreach (var messageType in emptyMessageTypes)
            {
                _subscriptions.Remove(messageType);
            }
        }

        public void Send<TMessage>(TMessage message)
        {
            var messageType = message.GetType();
            if (_subscriptions.TryGetValue(messageType, out var value))
            {
                foreach (var action in value.ToList())
                {
                    action.DynamicInvoke(message);
                }
            }
        }

        public void Reset()
        {
            _subscriptions.Clear();
        }

    }
}
