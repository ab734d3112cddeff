/*
 * Type-keyed publish and subscribe hub. Handlers for each event type are combined into one
 * multicast delegate and invoked in subscription order by Raise. Events are matched on the exact
 * static type T, so handlers registered for a base type are not reached.
 */
using System;
using System.Collections.Generic;

namespace ConcreteSharedLogic.src
{
    public class EventManager
    {
        private readonly Dictionary<Type, Delegate> _handlers = new Dictionary<Type, Delegate>();

        public void SubscribeTo<T>(Action<T> handler)
        {
            Delegate current;
            _handlers.TryGetValue(typeof(T), out current);
            _handlers[typeof(T)] = Delegate.Combine(current, handler);
        }

        public void UnSubscribeTo<T>(Action<T> handler)
        {
            Delegate current;
            if (!_handlers.TryGetValue(typeof(T), out current))
            {
                return;
            }
            // When no handler is left after removal, the key is removed, so Raise finds no entry.
            var rest = Delegate.Remove(current, handler);
            if (rest == null)
            {
                _handlers.Remove(typeof(T));
            }
            else
            {
                _handlers[typeof(T)] = rest;
            }
        }

        public void Raise<T>(T evt)
        {
            Delegate current;
            if (_handlers.TryGetValue(typeof(T), out current))
            {
                ((Action<T>)current)(evt);
            }
        }
    }
}
