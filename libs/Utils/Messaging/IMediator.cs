using System;

namespace Utils.Messaging
{
    /// <summary>Delivers messages to the handlers registered for their type.</summary>
    public interface IMediator
    {
        void Register<T>(object recipient, Action<T> handler);

        void Unregister<T>(object recipient, Action<T> handler);

        void Send(Type messageType, object message);
    }
}
