namespace BrileRia.Messages {
  using System;
  using System.Diagnostics;
  using GalaSoft.MvvmLight.Messaging;
  using Services;

  public class Messenger : GalaSoft.MvvmLight.Messaging.Messenger {
    private IMainThreadDispatcherService _mainDispatcher;
    private static readonly object CreationLock = new object();
    private static IMessenger _defaultInstance;

    /// <summary>
    /// Initializes a new instance of the Messenger class for Main thread.
    /// </summary>
    private Messenger() {
    }

    /// <summary>
    /// Gets the Default (singleton) instance of the Messenger.
    /// Valid foMain thread.
    /// </summary>
    public static IMessenger Main {
      get {
        // Checked again inside the lock, so two threads racing here create only one instance.
        if (_defaultInstance == null) {
          lock (CreationLock) {
            if (_defaultInstance == null) {
              _defaultInstance = new Messenger();
            }
          }
        }

        return _defaultInstance;
      }
    }

    public override void Send<TMessage>(TMessage message) {
      this.ObjectSend(message);
    }

    [DebuggerHidden]
    private void ObjectSend<TMessage>(TMessage message) {
      Console.WriteLine($"Send message {message.GetType()}  {message} with content");
      // Resolved on the first send rather than in the constructor, so Main can exist before the
      // dispatcher is registered.
      _mainDispatcher ??= Xamarin.Forms.DependencyService.Get<IMainThreadDispatcherService>();
      // Every delivery is handed to the main thread dispatcher, so receivers may touch UI state.
      _mainDispatcher.RunOnMainThread(() => base.Send(message));
    }
  }
}
