/*
 * Commands built from a method and an optional can-execute test, in the forms the view models pass
 * them: no test, a test without argument, or a test of the command parameter.
 */
using System;

namespace AlneNex.One.Commons.Models
{
    public class RelayCommand : CommandBase
    {
        public RelayCommand(Action execute) : base(execute)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute) : base(execute, _ => canExecute())
        {
        }

        public RelayCommand(Action execute, Predicate<object> canExecute) : base(execute, canExecute)
        {
        }
    }

    public class RelayCommand<T> : CommandBase<T>
    {
        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null) : base(execute, canExecute)
        {
        }
    }
}
