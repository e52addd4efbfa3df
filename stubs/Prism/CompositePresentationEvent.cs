// Stands in for the Prism library's typed events (namespace Microsoft.Practices.Prism.Events):
// Publish hands the payload to every subscribed action, in subscription order.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public abstract class EventBase
    {
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (subscribers)
                subscribers.Add(action);
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (subscribers)
                subscribers.Remove(action);
        }

        public virtual void Publish(TPayload payload)
        {
            Action<TPayload>[] copy;
            lock (subscribers)
                copy = subscribers.ToArray();
            foreach (var action in copy)
                action(payload);
        }
    }
}
