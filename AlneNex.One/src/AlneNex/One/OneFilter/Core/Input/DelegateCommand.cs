/*
 * Commands built from a method and a can-execute test (written from the Contains view model, which
 * hands its command properties out as these).
 */
using System;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.UIBehaviours.Input
{
    public class DelegateCommand : CommandBase
    {
        public DelegateCommand(Action execute, Predicate<object> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }

    public class DelegateCommand<T> : CommandBase<T>
    {
        public DelegateCommand(Action<T> execute, Predicate<T> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
