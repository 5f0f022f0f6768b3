/*
 * Turns the [BindableMethod] methods of an object into commands keyed by their bound names. A
 * command passes its parameter on as the method's arguments: none for a method without
 * parameters, the parameter itself for one, and the items of an object[] (as a MultiBinding gives)
 * for several; an argument of another type is converted where it can be.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace AlneNex.One.UIBehaviours.Extensions
{
    public static class BindableMethodBinder
    {
        public static IReadOnlyDictionary<string, ICommand> Bind(object target)
        {
            var commands = new Dictionary<string, ICommand>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var method in type.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    var attribute = method.GetCustomAttribute<BindableMethodAttribute>();
                    if (attribute == null) continue;
                    var name = attribute.Name ?? method.Name;
                    // The most derived declaration of a name wins over a base class's.
                    if (!commands.ContainsKey(name))
                        commands.Add(name, new BindableMethodCommand(target, method));
                }
            }

            return commands;
        }

        public static ICommand GetCommand(object target, string name)
        {
            return Bind(target).TryGetValue(name, out var command) ? command : null;
        }
    }

    public sealed class BindableMethodCommand : ICommand
    {
        private readonly object _target;
        private readonly MethodInfo _method;

        public BindableMethodCommand(object target, MethodInfo method)
        {
            _target = target;
            _method = method;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public string MethodName => _method.Name;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            var parameters = _method.GetParameters();
            object[] values;
            if (parameters.Length == 0)
                values = Array.Empty<object>();
            else if (parameters.Length > 1 && parameter is object[] many)
                values = many;
            else
                values = new[] { parameter };

            var args = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                var value = i < values.Length ? values[i] : Type.Missing;
                args[i] = Convert(value, parameters[i]);
            }

            try
            {
                _method.Invoke(_target, args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private static object Convert(object value, ParameterInfo parameter)
        {
            var type = parameter.ParameterType;
            if (value == Type.Missing)
                return parameter.HasDefaultValue ? parameter.DefaultValue : Default(type);
            if (value == null || type.IsInstanceOfType(value))
                return value ?? Default(type);
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsEnum)
                return Enum.Parse(underlying, value.ToString());
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                return System.Convert.ChangeType(value, underlying, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }

        private static object Default(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
