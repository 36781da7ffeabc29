namespace BrileRia.Utils
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    public class TextInputDebouncer
    {
        private readonly int _milliseconds;
        private readonly Action<string> _action;

        private ConcurrentStack<string> _stack;

        private Action _registered;

        /// <summary>
        /// A debouncer that runs the action registered last, once no other was registered for 300 ms.
        /// </summary>
        public TextInputDebouncer() : this(null)
        {
            _action = text => _registered?.Invoke();
        }

        /// <summary>
        /// Runs the action after the delay unless another is registered before.
        /// </summary>
        public void Register(Action action)
        {
            _registered = action;
            _stack.Push(null);
            _ = Perform(null);
        }

        /// <summary>
        /// Drops the action waiting.
        /// </summary>
        public void StopToken()
        {
            _registered = null;
        }

        public TextInputDebouncer(Action<string> action, int milliseconds = 300)
        {
            _action = action;
            _milliseconds = milliseconds;
            _stack = new ConcurrentStack<string>();
        }

        private async Task Perform(string text)
        {
            await Task.Delay(_milliseconds).ConfigureAwait(false);
            _stack.TryPop(out _);
            if (_stack.IsEmpty)
                _action.Invoke(text);
        }
    }
}
