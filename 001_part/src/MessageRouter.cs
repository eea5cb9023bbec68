/*
 * Keeps one multicast delegate per exact message type: AddHandler combines handlers into it,
 * RemoveHandler takes them out, and SendMessage invokes it with the message. Instance creates the
 * router on first use, so every caller shares one table.
 */
using System;
using System.Collections.Generic;

namespace Robomodo.Util
{
    /// <summary>
    /// Hands each message to the handlers registered for its type.
    /// </summary>
    public class MessageRouter
    {
        private readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

        private static MessageRouter _instance = null;
        public static MessageRouter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MessageRouter();
                }
                return _instance;
            }
        }

        public void AddHandler<T>(Action<T> handler) where T : Message
        {
            Delegate existing;
            handlers.TryGetValue(typeof(T), out existing);
            // Combining with a missing (null) entry gives the handler itself. Adding the same
            // handler twice makes it run twice per message.
            handlers[typeof(T)] = Delegate.Combine(existing, handler);
        }

        public void RemoveHandler<T>(Action<T> handler) where T : Message
        {
            Delegate existing;
            if (handlers.TryGetValue(typeof(T), out existing))
            {
                handlers[typeof(T)] = Delegate.Remove(existing, handler);
            }
        }

        public void SendMessage(Message message)
        {
            Delegate handler;
            // The lookup uses the exact runtime type, so handlers for a base class never see
            // subclasses. Once the last handler is removed, the entry holds null, which this check
            // skips.
            if (handlers.TryGetValue(message.GetType(), out handler) && handler != null)
            {
                // DynamicInvoke goes through reflection. An exception from a handler arrives
                // wrapped in TargetInvocationException, and the handlers after it do not run.
                handler.DynamicInvoke(message);
            }
        }
    }
}
