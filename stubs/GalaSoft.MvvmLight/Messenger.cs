// Stand-in for MvvmLightLibs' GalaSoft.MvvmLight.Messaging (the package is not served here): a messenger that
// delivers each sent message to the actions registered for its type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaSoft.MvvmLight.Messaging
{
    public interface IMessenger
    {
        void Register<TMessage>(object recipient, Action<TMessage> action);

        void Send<TMessage>(TMessage message);

        void Unregister(object recipient);
    }

    public class Messenger : IMessenger
    {
        private readonly List<(WeakReference Recipient, Type MessageType, Delegate Action)> _registrations = new List<(WeakReference, Type, Delegate)>();

        public static IMessenger Default { get; } = new Messenger();

        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            lock (_registrations)
            {
                _registrations.Add((new WeakReference(recipient), typeof(TMessage), action));
            }
        }

        /// <summary>Calls every action registered for the message's type, of recipients that are still alive.</summary>
        public void Send<TMessage>(TMessage message)
        {
            List<Action<TMessage>> actions;
            lock (_registrations)
            {
                _registrations.RemoveAll(r => !r.Recipient.IsAlive);
                actions = _registrations.Where(r => r.MessageType == typeof(TMessage)).Select(r => (Action<TMessage>)r.Action).ToList();
            }

            foreach (var action in actions)
            {
                action(message);
            }
        }

        public void Unregister(object recipient)
        {
            lock (_registrations)
            {
                _registrations.RemoveAll(r => !r.Recipient.IsAlive || ReferenceEquals(r.Recipient.Target, recipient));
            }
        }
    }
}
