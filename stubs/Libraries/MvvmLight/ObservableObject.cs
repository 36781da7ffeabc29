// Stand-in for GalaSoft.MvvmLight (MvvmLight, not served by any registry): the members BrileRia calls.
// Property notification is handed on to CommunityToolkit.Mvvm.
using System.Runtime.CompilerServices;

namespace GalaSoft.MvvmLight
{
    public class ObservableObject : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
    {
        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        protected bool Set<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            return SetProperty(ref field, newValue, propertyName);
        }

        protected bool Set<T>(string propertyName, ref T field, T newValue)
        {
            return SetProperty(ref field, newValue, propertyName);
        }
    }

    public class ViewModelBase : ObservableObject
    {
        // no designer hosts this program
        public static bool IsInDesignModeStatic => false;

        private Messaging.IMessenger _messengerInstance;

        public Messaging.IMessenger MessengerInstance
        {
            get => _messengerInstance ?? Messaging.Messenger.Default;
            set => _messengerInstance = value;
        }

        public virtual void Cleanup()
        {
            MessengerInstance.Unregister(this);
        }
    }
}
