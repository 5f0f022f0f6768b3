/*
 * Base view model that stores validation errors per property name and exposes them through
 * INotifyDataErrorInfo. Property setters call SetIfValid, which asks the subclass's Validate
 * method before storing a value. Errors are recorded with AddError and removed with ClearErrors,
 * which raise ErrorsChanged so bound controls refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.QuickViews.Helpers;

namespace AlneNex.One.Commons.ViewModel
{
    public abstract class ValidationViewModelBase : ViewModelBase, IValidatable, INotifyDataErrorInfo
    {
        /// <summary>
        /// A key exists only while it holds at least one error, because ClearErrors removes the
        /// whole entry.
        /// </summary>
        protected readonly Dictionary<string, List<ErrorObject>> ValidationErrors = new Dictionary<string, List<ErrorObject>>();

        protected ValidationViewModelBase()
        {
        }

        /// <summary>
        /// Returns true only when the new value differs under the default equality comparer and
        /// Validate accepts it. An equal value skips validation, and a rejected value leaves the
        /// field unchanged. onChanged runs after the change notification.
        /// </summary>
        protected virtual bool SetIfValid<T>(ref T field, T newValue, Action? onChanged = null,
            [CallerMemberName] string? propertyName = null)
        {
            var result = false;
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                if (Validate(propertyName, newValue))
                {
                    field = newValue;
                    NotifyPropertyChanged(propertyName);
                    result = true;
                    onChanged?.Invoke();
                }
            }

            return result;
        }

        public virtual void AddError(string propertyName, object error)
        {
            ErrorObject errorObject;
            if (error is ErrorObject obj)
            {
                errorObject = obj;
            }
            else
            {
                // A string becomes the message directly, and any other value uses its ToString
                // text; both get ErrorType.Error.
                string errorText = error as string;
                errorObject = (errorText == null)
                    ? new ErrorObject(error.ToString(), ErrorType.Error)
                    : new ErrorObject(errorText, ErrorType.Error);
            }

            // errorObject is typed as ErrorObject, so this call goes to the protected ErrorObject
            // overload instead of recursing into this method.
            AddError(propertyName, errorObject);
        }

        protected virtual void AddError(string propertyName, ErrorObject error)
        {
            if (!ValidationErrors.ContainsKey(propertyName))
            {
                ValidationErrors.Add(propertyName, new List<ErrorObject>());
            }

            // An error already in the list, as judged by ErrorObject's equality, is ignored and
            // raises no event.
            if (!ValidationErrors[propertyName].Contains(error))
            {
                ValidationErrors[propertyName].Add(error);
                OnPropertyErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Unlike the ErrorObject overload, this overload raises no ErrorsChanged.
        /// </summary>
        protected virtual void AddError(string propertyName, string message,
            ErrorType errorType = ErrorType.Error)
        {
            var errorObject = new ErrorObject(message, errorType);
            if (!ValidationErrors.ContainsKey(propertyName))
            {
                ValidationErrors.Add(propertyName, new List<ErrorObject>());
            }

            if (!ValidationErrors[propertyName].Contains(errorObject))
            {
                ValidationErrors[propertyName].Add(errorObject);
            }
        }

        public virtual void ClearErrors(string propertyName)
        {
            if (ValidationErrors.ContainsKey(propertyName))
            {
                var removed = ValidationErrors.Remove(propertyName);
                OnPropertyErrorsChanged(propertyName);
            }
        }

        protected virtual void ClearAllErrors()
        {
            // The keys are copied first because ClearErrors removes entries, and changing a
            // Dictionary while enumerating it throws.
            foreach (var key in ValidationErrors.Keys.ToList())
            {
                ClearErrors(key);
            }
        }

        public abstract bool Validate(string propertyName, object value);

        public virtual bool HasCriticalErrors
        {
            get
            {
                foreach (var errorList in ValidationErrors.Values)
                {
                    if (errorList == null) continue;
                    foreach (var errorObject in errorList)
                    {
                        if (errorObject.ErrorType == ErrorType.Critical)
                        {
                            return true;
                        }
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
                foreach (var errors in ValidationErrors.Values)
                {
                    // A property whose list is empty does not count as having errors.
                    if (errors != null && errors.Any()) return true;
                }

                return false;
            }
        }

        public virtual IEnumerable GetErrors(string? propertyName)
        {
            // A null or blank name returns all errors flattened into a new list. An unknown name
            // returns an empty sequence, and a known name returns the stored list itself.
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                var allErrors = new List<ErrorObject>();
                foreach (var kvp in ValidationErrors)
                {
                    allErrors.AddRange(kvp.Value);
                }

                return allErrors;
            }

            return ValidationErrors.TryGetValue(propertyName, out var errors)
                ? errors
                : Enumerable.Empty<ErrorObject>();
        }

        protected virtual void OnPropertyErrorsChanged(string name)
        {
            // The handler is read into a local once, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            var errorsChanged = this.ErrorsChanged;
            if (errorsChanged == null)
            {
                return;
            }

            errorsChanged(this, new DataErrorsChangedEventArgs(name));
        }
    }
}
