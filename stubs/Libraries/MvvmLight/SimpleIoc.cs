// Stand-in for GalaSoft.MvvmLight.Ioc and .Command (MvvmLight, not served by any registry): the members BrileRia calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Ioc
{
    /// <summary>
    /// Keeps one instance per registered type, created on first request; constructor arguments are resolved from the container.
    /// </summary>
    public class SimpleIoc
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static SimpleIoc Default { get; } = new SimpleIoc();

        public void Register<TClass>() where TClass : class => Register<TClass, TClass>();

        /// <summary>
        /// Registering a type again, here or with a factory, replaces its factory in this stub,
        /// whereas MvvmLight throws InvalidOperationException when a different class or factory is
        /// already registered.
        /// </summary>
        public void Register<TInterface, TClass>() where TClass : class, TInterface
        {
            lock (_factories)
                _factories[typeof(TInterface)] = () => Create(typeof(TClass));
        }

        public void Register<TClass>(Func<TClass> factory) where TClass : class
        {
            lock (_factories)
                _factories[typeof(TClass)] = factory;
        }

        public bool IsRegistered<T>() => _factories.ContainsKey(typeof(T));

        public void Reset()
        {
            lock (_factories)
            {
                _factories.Clear();
                _instances.Clear();
            }
        }

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public IEnumerable<T> GetAllCreatedInstances<T>()
        {
            lock (_factories)
                return _instances.Values.OfType<T>().Distinct().ToList();
        }

        public object GetInstance(Type type)
        {
            lock (_factories)
            {
                if (_instances.TryGetValue(type, out var instance))
                    return instance;
                // An unregistered type throws InvalidOperationException here, whereas MvvmLight
                // throws ActivationException.
                if (!_factories.TryGetValue(type, out var factory))
                    throw new InvalidOperationException($"Type not found in cache: {type.FullName}");
                return _instances[type] = factory();
            }
        }

        private object Create(Type type)
        {
            // This stub picks the constructor with the most parameters, whereas MvvmLight needs a
            // single public constructor or one marked PreferredConstructor.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray());
        }
    }
}

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;

        public void Execute(object parameter) => _execute();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
