// Stand-in for GalaSoft.MvvmLight.Messaging (MvvmLight, not served by any registry): the members BrileRia calls.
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
        void Unregister<TMessage>(object recipient);
    }

    /// <summary>
    /// Delivers a message to every recipient registered for its type (or a base type of it).
    /// </summary>
    public class Messenger : IMessenger
    {
        private static readonly object CreationLock = new object();
        private static IMessenger _defaultInstance;
        private readonly List<(object Recipient, Type Type, Delegate Action)> _registrations = new List<(object, Type, Delegate)>();

        public static IMessenger Default
        {
            get
            {
                lock (CreationLock)
                    return _defaultInstance ??= new Messenger();
            }
        }

        public virtual void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            lock (_registrations)
                _registrations.Add((recipient, typeof(TMessage), action));
        }

        public virtual void Send<TMessage>(TMessage message)
        {
            List<(object Recipient, Type Type, Delegate Action)> targets;
            // Unlike MvvmLight, where a plain Register gets only messages of exactly its type,
            // this stub also delivers to registrations for any base type or interface of the
            // message's runtime type.
            lock (_registrations)
                targets = _registrations.Where(r => r.Type.IsAssignableFrom(message?.GetType() ?? typeof(TMessage))).ToList();
            foreach (var target in targets)
                target.Action.DynamicInvoke(message);
        }

        public virtual void Unregister(object recipient)
        {
            lock (_registrations)
                _registrations.RemoveAll(r => r.Recipient == recipient);
        }

        public virtual void Unregister<TMessage>(object recipient)
        {
            lock (_registrations)
                _registrations.RemoveAll(r => r.Recipient == recipient && r.Type == typeof(TMessage));
        }
    }
}
