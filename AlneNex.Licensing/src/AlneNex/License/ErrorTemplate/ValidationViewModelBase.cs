/*
 * Base view model that keeps validation errors per property name and reports them through
 * INotifyDataErrorInfo. Subclasses implement Validate, which SetIfValid calls before storing a
 * value and which ValidationHelpers calls through IValidatable after clearing the property's
 * errors. Each change to a property's list raises ErrorsChanged for that name. HasCriticalErrors
 * counts only ErrorType.Error, while HasErrors counts any entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AlneNex.License.ErrorTemplate;

public abstract class ValidationViewModelBase : ViewModelBase,
    IValidatable, INotifyDataErrorInfo
{
    protected readonly Dictionary<string, List<ErrorObject>> ValidationErrors = new();

    public abstract bool Validate(string propertyName, object? value);

    protected virtual bool SetIfValid<T>(ref T field, T newValue,
        Action? onChanged = null, [CallerMemberName] string? propertyName = null)
    {
        var result = false;
        // Validate sees the candidate value before the field changes. A rejected value leaves the
        // field untouched, raises no PropertyChanged, skips onChanged and returns false.
        if (!EqualityComparer<T>.Default.Equals(field, newValue))
        {
            if (this.Validate(propertyName!, newValue))
            {
                field = newValue;
                this.OnPropertyChanged(propertyName);
                result = true;
                if (onChanged != null)
                    onChanged();
            }
        }
        return result;
    }

    public virtual void AddError(string propertyName, object error)
    {
        // An ErrorObject is kept as given, a string becomes an entry of type Error, and any other
        // object is stored as its ToString text with type Error. The call below binds to the
        // ErrorObject overload, not back to this one.
        var errorObj = error as ErrorObject
           ?? ((error as string) is { } text ? new ErrorObject(text, ErrorType.Error) : null)
           ?? new ErrorObject(error.ToString()!, ErrorType.Error);

        AddError(propertyName, errorObj);
    }

    protected virtual void AddError(string propertyName, ErrorObject error)
    {
        if (!ValidationErrors.ContainsKey(propertyName))
            ValidationErrors.Add(propertyName, new List<ErrorObject>());

        // Duplicates by type and message are dropped without raising ErrorsChanged.
        if (!ValidationErrors[propertyName].Contains(error))
        {
            ValidationErrors[propertyName].Add(error);
            this.OnPropertyErrorsChanged(propertyName);
        }
    }

    protected virtual void AddError(string propertyName, string message,
        ErrorType errorType = ErrorType.Error)
    {
        var error = new ErrorObject(message, errorType);
        AddError(propertyName, error);
    }

    public virtual void ClearErrors(string propertyName)
    {
        if (ValidationErrors.ContainsKey(propertyName))
        {
            // Removes the property's whole list and raises ErrorsChanged only if the property had
            // one.
            this.ValidationErrors.Remove(propertyName);
            this.OnPropertyErrorsChanged(propertyName);
        }
    }

    protected virtual void ClearAllErrors()
    {
        // Keys are copied first because ClearErrors removes entries from the dictionary being
        // walked.
        foreach (var propName in ValidationErrors.Keys.ToList())
        {
            this.ClearErrors(propName);
        }
    }

    public virtual bool HasCriticalErrors
    {
        get
        {
            foreach (var item in ValidationErrors.Values)
            {
                if (item != null)
                    foreach (var errorObject in item)
                    {
                        if (errorObject.ErrorType == ErrorType.Error)
                            return true;
                    }
            }

            return false;
        }
    }

    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    public virtual bool HasErrors
    {
        get
        {
            foreach (var item in ValidationErrors.Values)
            {
                if (item != null && item.Any())
                    return true;
            }

            return false;
        }
    }

    public virtual IEnumerable GetErrors(string propertyName)
    {
        IEnumerable result;
        // A null or empty name returns every stored error flattened, as INotifyDataErrorInfo uses
        // for entity-level errors. A known name returns the stored list itself, and an unknown
        // name returns an empty sequence.
        if (string.IsNullOrEmpty(propertyName))
        {
            var temp = new List<ErrorObject>();
            foreach (var errors in ValidationErrors)
            {
                temp.AddRange(errors.Value);
            }

            result = temp;
        }
        else if (ValidationErrors.TryGetValue(propertyName, out var propertyErrors))
        {
            result = propertyErrors;
        }
        else
        {
            result = Enumerable.Empty<ErrorObject>();
        }

        return result;
    }

    protected virtual void OnPropertyErrorsChanged(string name)
    {
        ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(name));
    }
}
