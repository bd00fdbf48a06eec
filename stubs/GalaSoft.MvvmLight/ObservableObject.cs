// Stand-in for MvvmLightLibs' GalaSoft.MvvmLight (the package is not served here): property change notification.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;

namespace GalaSoft.MvvmLight
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Stores <paramref name="newValue"/> and raises PropertyChanged, unless the value is unchanged.</summary>
        protected bool Set<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public abstract class ViewModelBase : ObservableObject
    {
        private IMessenger _messengerInstance;

        /// <summary>The messenger this view model registers with; <see cref="Messenger.Default"/> unless set.</summary>
        protected IMessenger MessengerInstance
        {
            get => _messengerInstance ?? Messenger.Default;
            set => _messengerInstance = value;
        }

        /// <summary>Unregisters the view model from its messenger.</summary>
        public virtual void Cleanup()
        {
            MessengerInstance.Unregister(this);
        }
    }
}
