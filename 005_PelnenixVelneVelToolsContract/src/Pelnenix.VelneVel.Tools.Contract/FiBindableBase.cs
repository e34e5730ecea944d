/*
 * Gives derived classes change notification: SetProperty writes a backing field only when the new
 * value differs under the default equality comparer, and then raises PropertyChanged via
 * RaisePropertyChanged.
 */
namespace Pelnenix.VelneVel.Tools.Contract
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Basisklasse für INotifyPropertyChanged-Implementierung
    /// </summary>
    public class FiBindableBase : INotifyPropertyChanged
    {
        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Zuweisung etc.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value,
            [CallerMemberName]string propertyName = null)
        {
            // Returning false without raising the event keeps bindings from reacting to the
            // assignment of an equal value.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            // The event is raised after the field is written, so handlers that read the property
            // see the new value.
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Aufruf von NotifyPropertyChanged
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName]string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // The null-conditional call does nothing when no handler is subscribed.
            this.PropertyChanged?.Invoke(this, args);
        }
    }
}
