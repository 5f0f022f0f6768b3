/*
 * Holds the inputs and outputs of the can-save validation rules as dependency properties. Existing
 * profiles or sheet sets can be bound in from XAML, and CanSave, SaveButtonText and ErrorType can
 * be bound out. Deriving from DependencyObject is what lets these values take bindings while the
 * object sits inside a ValidationRule, which is not itself a DependencyObject.
 */
using System.Collections.Generic;
using System.Windows;
using AlneNex.One.SheetGen.Models;
using Newtonsoft.Json;

namespace AlneNex.One.SheetGen.UI.ValidationRules
{
    public class CanSaveValidationProperties :
        DependencyObject
    {
        /// <summary>
        /// Registered without metadata, so each property starts at its type's default: null for the
        /// collections and the caption, false for CanSave, and the zero value of ErrorType.
        /// </summary>
        public static readonly DependencyProperty ProfilesProperty =
                DependencyProperty.Register(nameof(Profiles), typeof(IEnumerable<Profile>), typeof(CanSaveValidationProperties));

        public static readonly DependencyProperty SheetsSetsProperty =
                DependencyProperty.Register(nameof(SheetsSets), typeof(IEnumerable<ViewSheetSetInfo>), typeof(CanSaveValidationProperties));

        public static readonly DependencyProperty CanSaveProperty =
                DependencyProperty.Register(nameof(CanSave), typeof(bool), typeof(CanSaveValidationProperties));

        public static readonly DependencyProperty SaveButtonTextProperty =
                DependencyProperty.Register(nameof(SaveButtonText), typeof(string), typeof(CanSaveValidationProperties));

        public static readonly DependencyProperty ErrorTypeProperty =
                DependencyProperty.Register(nameof(ErrorType), typeof(ErrorType), typeof(CanSaveValidationProperties));

        /// <summary>
        /// JsonIgnore keeps this value out of Newtonsoft.Json serialization of the object.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Profile> Profiles
        {
            get => GetValue(ProfilesProperty) as IEnumerable<Profile>;
            set => SetValue(ProfilesProperty, value);
        }

        [JsonIgnore]
        public IEnumerable<ViewSheetSetInfo> SheetsSets
        {
            get => GetValue(SheetsSetsProperty) as IEnumerable<ViewSheetSetInfo>;
            set => SetValue(SheetsSetsProperty, value);
        }

        [JsonIgnore]
        public bool CanSave
        {
            // The cast always succeeds because the registered default is false rather than null.
            get => (bool)GetValue(CanSaveProperty);
            set => SetValue(CanSaveProperty, value);
        }

        [JsonIgnore]
        public string SaveButtonText
        {
            get => GetValue(SaveButtonTextProperty) as string;
            set => SetValue(SaveButtonTextProperty, value);
        }

        [JsonIgnore]
        public ErrorType ErrorType
        {
            get => (ErrorType)GetValue(ErrorTypeProperty);
            set => SetValue(ErrorTypeProperty, value);
        }
    }
}
