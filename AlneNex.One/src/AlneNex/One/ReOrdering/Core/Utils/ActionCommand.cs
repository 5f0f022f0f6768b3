/*
 * A command over a parameterless action, optionally gated by a predicate on the command
 * parameter.
 */
using System;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.ReOrdering.Core;

public class ActionCommand : CommandBase
{
    public ActionCommand(Action execute, Predicate<object> canExecute = null) : base(execute, canExecute)
    {
    }
}
