/*
 * Runs a caller's action on the iOS main thread through UIApplication, then hands the optional
 * completion callback to the main thread too.
 */
using System;
using Foundation;
using BrileRia.Services;

namespace BrileRia.iOS.Services
{
    using UIKit;

    public class MainThreadDispatcherService : IMainThreadDispatcherService
    {
        public void Run(Action action, Action done = null)
        {
            UIApplication.SharedApplication
                .InvokeOnMainThread(() =>
                {
                    action.Invoke();
                    // If action throws, done is never reached.
                    if (done != null)
                        UIApplication
                            .SharedApplication.InvokeOnMainThread(done);
                });
        }
    }
}
