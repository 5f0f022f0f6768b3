/*
 * Base of the view models: property change notification in the forms the view models call
 * (by name, by caller, by property expression, by ref field), and the commands made from the
 * view model's [BindableMethod] methods, found by their bound names in Commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.Commons.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        private IReadOnlyDictionary<string, ICommand> _commands;

        public ViewModelBase()
        {
            PropertyChanged = delegate { };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One command per [BindableMethod] method, keyed by its bound name, so a view binds
        /// Command="{Binding Commands[Name]}".
        /// </summary>
        public IReadOnlyDictionary<string, ICommand> Commands => _commands ??= BindableMethodBinder.Bind(this);

        public bool SetProperty<T>(ref T field, T newValue,
            Action? action = null, [CallerMemberName] string? propertyName = null)
        {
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

        public bool OnPropertyChanged<T>(ref T field, T newValue, [CallerMemberName] string? propertyName = null)
        {
            return SetProperty(ref field, newValue, null, propertyName);
        }

        public void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        public void OnPropertyChanged<T>(Func<T> property, string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void NotifyPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        private static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (body as MemberExpression)?.Member.Name;
        }
    }
}
