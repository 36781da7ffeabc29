// Stand-in for Xamarin.Forms (not served by any registry; the app runs without Xamarin here):
// DependencyService, Device, MessagingCenter and ImageSource, the members BrileRia calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Platform services registered by the app's start and looked up by the shared code.
    /// </summary>
    public static class DependencyService
    {
        private static readonly Dictionary<Type, Func<object>> Factories = new Dictionary<Type, Func<object>>();
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();

        public static void Register<T>(T instance) where T : class
        {
            lock (Factories)
            {
                Factories[typeof(T)] = () => instance;
                Instances[typeof(T)] = instance;
            }
        }

        public static void Register<TInterface, TImplementation>() where TImplementation : class, TInterface, new()
        {
            lock (Factories)
            {
                Factories[typeof(TInterface)] = () => new TImplementation();
                Instances.Remove(typeof(TInterface));
            }
        }

        /// <summary>
        /// Returns the global instance of a registered service, or null when none is registered.
        /// </summary>
        public static T Get<T>() where T : class
        {
            lock (Factories)
            {
                if (Instances.TryGetValue(typeof(T), out var instance))
                    return (T)instance;
                if (!Factories.TryGetValue(typeof(T), out var factory))
                    return null;
                var created = (T)factory();
                Instances[typeof(T)] = created;
                return created;
            }
        }
    }

    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";

        /// <summary>
        /// The platform the shared code runs for: the app is the iOS app.
        /// </summary>
        public static string RuntimePlatform { get; set; } = iOS;

        /// <summary>
        /// Runs the action on a thread-pool thread right away, not on the UI thread as
        /// Xamarin.Forms does. Two actions may therefore run at the same time and finish out of
        /// order.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            Task.Run(action);
        }

        /// <summary>
        /// Like BeginInvokeOnMainThread, this runs on the thread pool rather than the main thread.
        /// The returned task completes when the task the action returns completes.
        /// </summary>
        public static Task InvokeOnMainThreadAsync(Func<Task> action)
        {
            return Task.Run(action);
        }
    }

    public interface IMessagingCenter
    {
        void Send<TSender>(TSender sender, string message) where TSender : class;
        void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class;
        void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class;
        void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class;
        void Unsubscribe<TSender>(object subscriber, string message) where TSender : class;
        void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class;
    }

    /// <summary>
    /// Delivers a message, by its name and sender type (and argument type), to the subscribers of it.
    /// </summary>
    public class MessagingCenter : IMessagingCenter
    {
        /// <summary>
        /// Subscribers and callbacks are held by strong references here, so a subscriber that never
        /// unsubscribes is kept alive. Xamarin.Forms holds weak references to them instead.
        /// </summary>
        private readonly List<(object Subscriber, string Message, Type Sender, Type Args, Delegate Callback)> _subscriptions = new List<(object, string, Type, Type, Delegate)>();

        public static IMessagingCenter Instance { get; } = new MessagingCenter();

        /// <summary>
        /// A null sender reaches no subscriber here, because IsInstanceOfType returns false for
        /// null. Xamarin.Forms throws ArgumentNullException instead.
        /// </summary>
        void IMessagingCenter.Send<TSender>(TSender sender, string message) => Deliver(sender, message, null, null);

        void IMessagingCenter.Send<TSender, TArgs>(TSender sender, string message, TArgs args) => Deliver(sender, message, typeof(TArgs), args);

        void IMessagingCenter.Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source)
        {
            Action<object, object> invoke = (s, a) => { if (source == null || s == source) callback((TSender)s); };
            lock (_subscriptions)
                _subscriptions.Add((subscriber, message, typeof(TSender), null, invoke));
        }

        void IMessagingCenter.Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source)
        {
            Action<object, object> invoke = (s, a) => { if (source == null || s == source) callback((TSender)s, (TArgs)a); };
            lock (_subscriptions)
                _subscriptions.Add((subscriber, message, typeof(TSender), typeof(TArgs), invoke));
        }

        void IMessagingCenter.Unsubscribe<TSender>(object subscriber, string message) => Remove(subscriber, message, typeof(TSender), null);

        void IMessagingCenter.Unsubscribe<TSender, TArgs>(object subscriber, string message) => Remove(subscriber, message, typeof(TSender), typeof(TArgs));

        public static void Send<TSender>(TSender sender, string message) where TSender : class => Instance.Send(sender, message);

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class => Instance.Send(sender, message, args);

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class => Instance.Subscribe(subscriber, message, callback, source);

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class => Instance.Subscribe(subscriber, message, callback, source);

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class => Instance.Unsubscribe<TSender>(subscriber, message);

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class => Instance.Unsubscribe<TSender, TArgs>(subscriber, message);

        private void Deliver(object sender, string message, Type argsType, object args)
        {
            List<Delegate> callbacks;
            lock (_subscriptions)
                callbacks = _subscriptions
                    .Where(s => s.Message == message && s.Args == argsType && s.Sender.IsInstanceOfType(sender))
                    .Select(s => s.Callback).ToList();
            foreach (Action<object, object> callback in callbacks)
                callback(sender, args);
        }

        private void Remove(object subscriber, string message, Type senderType, Type argsType)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Message == message && s.Sender == senderType && s.Args == argsType);
        }
    }

    /// <summary>
    /// The source of an image a view shows.
    /// </summary>
    public abstract class ImageSource
    {
        /// <summary>
        /// An image read from the stream the factory returns, each time the image is loaded.
        /// </summary>
        public static ImageSource FromStream(Func<Stream> stream)
        {
            return new StreamImageSource { Stream = token => Task.Run(stream, token) };
        }
    }

    /// <summary>
    /// An image read from a stream.
    /// </summary>
    public class StreamImageSource : ImageSource
    {
        public Func<CancellationToken, Task<Stream>> Stream { get; set; }
    }
}
