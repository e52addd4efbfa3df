// Stands in for the Prism library's event aggregator (namespace Microsoft.Practices.Prism.Events):
// one shared event object per event type, handed out by GetEvent.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public class EventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}
