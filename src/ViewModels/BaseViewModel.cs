/*
 * Abstract base for view models that implements INotifyPropertyChanged, with an Initialize hook
 * whose default finishes at once and helpers that raise property change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Mobility.ViewModels
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        internal virtual Task Initialize(params object[] args)
        {
            return Task.FromResult(0);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged is null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetObservableProperty<T>(
            ref T field,
            T value,
            [CallerMemberName] string propertyName = "")
        {
            // When the new value equals the current one under the default comparer, nothing is
            // assigned and no event fires; CallerMemberName supplies the calling property's name.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;
            OnPropertyChanged(propertyName);
        }

    }
}
