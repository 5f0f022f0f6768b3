/*
 * Wraps delegates as WPF ICommand objects, in a typed form that casts the command parameter to T
 * and an untyped form whose action takes no argument. Both require an execute action, default a
 * missing can-execute predicate to one returning true, and pass CanExecuteChanged subscriptions to
 * CommandManager.RequerySuggested.
 */
using System;

using System.Windows.Input;

namespace AlneNex.One.Commons.Models
{
    public class CommandBase<T> : ICommand
    {
        private readonly Action<T> executeDelegate;
        private readonly Predicate<T> canExecuteDelegate;

        /// <summary>
        /// Handlers join the static RequerySuggested event, so WPF calls them on each of its
        /// requery passes, not just when this command changes.
        /// </summary>
        public event EventHandler CanExecuteChanged { add => CommandManager.RequerySuggested += value; remove => CommandManager.RequerySuggested -= value; }

        public CommandBase(Action<T> execute, Predicate<T> canExecute = null)
        {
            // A null action is rejected at construction, so Execute never has to check for it.
            if (execute == null)
                throw new NullReferenceException("execute");

            executeDelegate = execute;
            canExecuteDelegate = canExecute ?? DefaultCanExecute;
        }

        public bool CanExecute(object parameter)
        {
            // A parameter that is not a T makes this cast throw InvalidCastException before the
            // predicate runs.
            return canExecuteDelegate((T)parameter);
        }

        public void Execute(object parameter)
        {
            executeDelegate((T)parameter);
        }

        private bool DefaultCanExecute(T d)
        {
            return true;
        }
    }


    public class CommandBase : ICommand
    {
        private readonly Action execute;
        private readonly Predicate<object> canExecute;

        public event EventHandler CanExecuteChanged { add => CommandManager.RequerySuggested += value; remove => CommandManager.RequerySuggested -= value; }

        public CommandBase(Action execute, Predicate<object> canExecute = null)
        {
            if (execute == null)
                throw new NullReferenceException("execute");

            this.execute = execute;
            this.canExecute = canExecute ?? DefaultCanExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // The parameter is dropped here; only the canExecute predicate sees it.
            execute();
        }

        private bool DefaultCanExecute(object d)
        {
            return true;
        }
    }

}
