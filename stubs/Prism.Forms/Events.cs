// Stand-in for Prism.Events (not served on NuGet): an event aggregator whose subscriptions hold their subscribers weakly and publish synchronously.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                    _events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }

    /// <summary>
    /// This token carries nothing and can't be disposed; Prism's SubscriptionToken is IDisposable
    /// and unsubscribes when disposed.
    /// </summary>
    public class SubscriptionToken
    {
    }

    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        protected SubscriptionToken Add(Delegate action)
        {
            var subscription = new Subscription(action);
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        protected void Remove(Delegate action)
        {
            lock (_subscriptions)
            {
                var index = _subscriptions.FindIndex(x => x.Matches(action));
                if (index >= 0)
                    _subscriptions.RemoveAt(index);
            }
        }

        // The live subscribers; those whose target was collected are dropped.
        protected List<TAction> Subscribers<TAction>() where TAction : Delegate
        {
            lock (_subscriptions)
            {
                var live = new List<TAction>();
                _subscriptions.RemoveAll(x =>
                {
                    var action = x.GetAction();
                    if (action != null)
                        live.Add((TAction)action);
                    return action == null;
                });
                return live;
            }
        }

        private class Subscription
        {
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Type _type;
            private readonly Delegate _static;

            public Subscription(Delegate action)
            {
                if (action.Target == null)
                    _static = action;
                else
                    _target = new WeakReference(action.Target);
                _method = action.GetMethodInfo();
                _type = action.GetType();
            }

            public SubscriptionToken Token { get; } = new SubscriptionToken();

            public Delegate GetAction()
            {
                if (_static != null)
                    return _static;
                var target = _target.Target;
                return target == null ? null : _method.CreateDelegate(_type, target);
            }

            public bool Matches(Delegate action)
                => _method == action.GetMethodInfo() && (_static != null ? action.Target == null : _target.Target == action.Target);
        }
    }

    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// Only the weak form that runs on the publisher's thread exists here; Prism's Subscribe
        /// overloads for ThreadOption, keepSubscriberReferenceAlive and a filter, and its
        /// Unsubscribe by token, are absent.
        /// </summary>
        public SubscriptionToken Subscribe(Action action) => Add(action);

        public void Unsubscribe(Action subscriber) => Remove(subscriber);

        public void Publish()
        {
            foreach (var action in Subscribers<Action>())
                action();
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Add(action);

        public void Unsubscribe(Action<TPayload> subscriber) => Remove(subscriber);

        public void Publish(TPayload payload)
        {
            foreach (var action in Subscribers<Action<TPayload>>())
                action(payload);
        }
    }
}
