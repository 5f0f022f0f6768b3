/*
 * Holds one editable direction label with its direction and tooltip, and flags an error when the
 * text contains a character that view names cannot hold. The error is added only when the owner's
 * callback allows it, and its message is the view name pattern passed in at construction.
 */
using System;
using AlneNex.One.Commons.ViewModel;
using AlneNex.One.QuickViews.Helpers;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Models;

namespace AlneNex.RoomPro.ViewModels
{
    public class DirectionValueViewModel : ValidationViewModelBase
    {
        private readonly string _viewNamePattern;
        /// <summary>
        /// Asked on every revalidation; when it returns false, no error is added for Value.
        /// </summary>
        private readonly Func<bool> _checkProperty;
        private string _value;
        private readonly SortingDirections _direction;
        private readonly DirectionToolTipInfo _toolTip;
        private static readonly char[] UnsupportedViewNameChars = @"?|\:{}[];<>`~".ToCharArray();

        internal DirectionValueViewModel(
            SortingDirections direction,
            string value,
            DirectionToolTipInfo toolTip,
            string viewNamePattern,
            Func<bool> checkProperty)
        {
            _direction = direction;
            _value = value;
            _toolTip = toolTip;
            _viewNamePattern = viewNamePattern;

            _checkProperty = checkProperty;
        }

        public
            SortingDirections
            Direction => _direction;

        public
            DirectionToolTipInfo
            ToolTip => _toolTip;

        public
            string
            Value
        {
            get => _value;
            set
            {
                // String.Equals on two strings compares ordinally, so a change only in letter case
                // still counts as a change.
                if (String.Equals(
                        _value,
                        value))
                {
                    return;
                }

                _value = value;
                // Revalidates before raising the change, so bindings read the new error state
                // together with the new text.
                RevalidateValue();
                OnPropertyChanged(nameof(Value));
            }
        }

        public
            override
            bool
            Validate(
                string propertyName,
                object value)
        {
            return propertyName switch
            {
                nameof(Value) => IsValueViewNameAcceptable(value?.ToString()),
                _ => true
            };
        }

        internal void RevalidateValue()
        {
            ClearErrors(nameof(Value));
            // Example: text containing a colon, with the owner's check true, gets the error added;
            // with the check false, it does not.
            if (!_checkProperty() ||
                Validate(nameof(Value), Value))
            {
                return;
            }

            AddError(nameof(Value),
                _viewNamePattern,
                ErrorType.Error);
        }

        private static bool IsValueViewNameAcceptable(string value)
        {
            // Example: empty or null text passes; text with any one listed character, such as a
            // colon, fails.
            return string.IsNullOrEmpty(value) ||
                   value.IndexOfAny(UnsupportedViewNameChars) < 0;
        }
    }
}
