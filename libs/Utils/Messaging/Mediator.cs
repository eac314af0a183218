/*
 * Keeps a lock-guarded list of registrations, each pairing a message type, a recipient and the
 * caller's handler with a wrapper that casts the message to the handler's type. Send picks the
 * matching registrations under the lock and calls them after releasing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utils.Messaging
{
    public class Mediator : IMediator
    {
        private readonly object _lock = new object();
        private readonly List<Registration> _registrations = new List<Registration>();

        public void Register<T>(object recipient, Action<T> handler)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            lock (_lock)
            {
                _registrations.Add(new Registration(typeof(T), recipient, handler, m => handler((T)m)));
            }
        }

        public void Unregister<T>(object recipient, Action<T> handler)
        {
            lock (_lock)
            {
                // Delegates are equal when they share target and method, so a method group for the
                // same method and target matches; every matching duplicate is removed.
                _registrations.RemoveAll(r => r.MessageType == typeof(T)
                                              && ReferenceEquals(r.Recipient, recipient)
                                              && Equals(r.Handler, handler));
            }
        }

        /// <summary>Calls, on the sending thread, every handler registered for the message's type or a base of it.</summary>
        public void Send(Type messageType, object message)
        {
            if (messageType == null) throw new ArgumentNullException("messageType");
            List<Registration> targets;
            lock (_lock)
            {
                // Base-type registrations, such as for object, also match; the copied list lets
                // handlers register or unregister during Send.
                targets = _registrations.Where(r => r.MessageType.IsAssignableFrom(messageType)).ToList();
            }
            foreach (var target in targets)
            {
                // An exception from a handler reaches the sender and stops the remaining handlers.
                target.Invoke(message);
            }
        }

        private sealed class Registration
        {
            public Registration(Type messageType, object recipient, Delegate handler, Action<object> invoke)
            {
                MessageType = messageType;
                Recipient = recipient;
                Handler = handler;
                Invoke = invoke;
            }

            public Type MessageType { get; private set; }
            public object Recipient { get; private set; }
            public Delegate Handler { get; private set; }
            public Action<object> Invoke { get; private set; }
        }
    }
}
