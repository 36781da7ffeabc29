using System;
using System.Diagnostics;

namespace BrileRia.Helpers
{
    /// <summary>
    /// Runs callbacks on the main thread; an exception of a callback is logged and does not reach the dispatching thread.
    /// </summary>
    public static class SafeDispatcher
    {
        public static void Dispatch(Action action)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.WriteLine($"{nameof(SafeDispatcher)}: {e}");
                }
            });
        }
    }
}
