/*
 * Runs a bound property's validation without pushing its value to the source, first the binding's
 * own rules and then the view model's Validate for the same property. TryGetVM finds that view
 * model by walking the binding path from the DataContext, and HasCriticalErrors checks a binding
 * for errors of type Error.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.License.ErrorTemplate;

public static class ValidationHelpers
{
    public static bool ValidateWithoutUpdate(FrameworkElement fe,
        DependencyProperty dp, bool convert = true)
    {
        var be = BindingOperations.GetBindingExpression(fe, dp);
        if (be == null)
            return true;

        var converter = be.ParentBinding.Converter;
        var converterParameter = be.ParentBinding.ConverterParameter;
        var culture = be.ParentBinding.ConverterCulture;

        var value = fe.GetValue(dp);
        // The target value is passed back through the binding's converter so the view model
        // validates it in source form. With convert false or no converter, the raw target value is
        // used.
        var actualValue = !convert || converter is null
            ? value
            : converter.ConvertBack(value, typeof(object),
                converterParameter, culture!);

        var hasVM = TryGetVM(fe, dp, out var vm, out var propName);
        var customRulesPassed = true;

        // The property's old errors are cleared first, so the results of this run do not mix with
        // earlier ones.
        if (vm != null)
        {
            vm.ClearErrors(propName!);
        }

        var valid = be.ValidateWithoutUpdate();
        if (hasVM && vm != null)
        {
            customRulesPassed = vm.Validate(propName!, actualValue);
        }

        return valid && customRulesPassed;
    }

    public static bool TryGetVM(FrameworkElement fe,
        DependencyProperty dp, out IValidatable? vm, out string? propName)
    {
        // если VM найдена, то null будет перезаписано
        vm = null;
        // если VM найдена, то null будет перезаписано
        propName = null;
        var be = BindingOperations.GetBindingExpression(fe, dp);

        var binding = be?.ParentBinding;

        if (binding == null)
            return false;

        var fieldPath = binding.Path?.Path ?? "";
        if (string.IsNullOrEmpty(fieldPath))
            return false;

        // The path "Settings.Key" reads DataContext.Settings by reflection and yields that object
        // as the view model and "Key" as the name, while a one-part path uses DataContext itself.
        // A missing property or a null along the way returns false.
        var names = fieldPath.Split('.');
        propName = names.Last();

        var rootValue = fe.DataContext;
        if (names.Length > 1)
        {
            foreach (var collection in names.Take(names.Length - 1))
            {
                var prop = rootValue?.GetType().GetProperty(collection);
                if (prop == null)
                    return false;
                rootValue = prop.GetValue(rootValue)!;
            }
        }

        vm = rootValue as IValidatable;

        return vm != null && !string.IsNullOrEmpty(propName);
    }

    public static bool HasCriticalErrors(BindingExpression? be)
    {
        if (be?.HasValidationError == true)
        {
            foreach (ValidationError? error in be.ValidationErrors)
            {
                var obj = error?.ErrorContent as ErrorObject;
                if (obj?.ErrorType == ErrorType.Error)
                    return true;
            }
        }

        return false;
    }
}
