/*
 * Minimal INotifyPropertyChanged base whose SetProperty assigns only changed values and then
 * raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlneNex.License.ErrorTemplate;

public class ViewModelBase : INotifyPropertyChanged
{
    public ViewModelBase()
    {
        // An empty handler is attached at construction so PropertyChanged starts out non-null.
        PropertyChanged = delegate { };
    }
    public event PropertyChangedEventHandler PropertyChanged;
    public bool SetProperty<T>(ref T field, T newValue,
        Action? action = null, [CallerMemberName] string? propertyName = null)
    {
        // The callback runs after assignment but before PropertyChanged is raised. An equal value
        // returns false and raises nothing.
        if (!EqualityComparer<T>.Default.Equals(field, newValue))
        {
            field = newValue;
            if (action != null)
                action();
            this.PropertyChanged?
                .Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
        return false;
    }
    public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
