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
