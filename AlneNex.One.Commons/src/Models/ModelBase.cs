/*
 * Base for bindable models that raise PropertyChanged when a property changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlneNex.One.Commons.Models
{
    public abstract class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string property = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Compares with the type's default equality comparer. Only a real change assigns the
        /// field, raises PropertyChanged, then runs the optional action and returns true; setting
        /// an equal value does nothing and returns false.
        /// </summary>
        public bool SetProperty<T>(ref T field, T newValue, Action action = null, [CallerMemberName] String propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                action?.Invoke();

                return true;
            }

            return false;
        }
    }
}
