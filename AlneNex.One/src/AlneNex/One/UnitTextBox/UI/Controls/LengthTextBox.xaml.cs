/*
 * Edits a length as text: the first click or focus selects everything, Enter commits and moves
 * focus on, and each change revalidates. On load it can rebuild the Text binding to add
 * LengthConverter and LengthBoxValidation when markup left them out. While typing, a leading
 * operator becomes a formula by prefixing an equals sign. The bound view model then raises a
 * property change so the rules rerun without writing the source.
 */
using AlneNex.One.Commons.ViewModel;
using AlneNex.One.UnitTextBox.UI.Behaviors;
using AlneNex.One.UnitTextBox.UI.Validation;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace AlneNex.One.UnitTextBox.UI.Controls
{
    public partial class LengthTextBox : TextBox
    {
        /// <summary>
        /// The handlers are wired here, so every instance behaves this way without setting the
        /// TextBoxBehavior properties.
        /// </summary>
        public LengthTextBox()
        {
            InitializeComponent();

            GotFocus += SelectAllText_OnGotFocus;
            PreviewMouseDown += IgonoreMouseClick_OnPreviewMouseDown;
            KeyDown += UpdateBindingSourceOnEnterKey;
            TextChanged += ValidateWithoutUpdate_OnTextInput;
        }

        /// <summary>
        /// A binding that has both a converter and rules is left alone. Otherwise a new one is
        /// built, because WPF forbids changing a Binding once it is in use. It copies path, mode,
        /// delay, string format and trigger, and defaults the converter to LengthConverter. Only
        /// the path text is copied, so the new binding resolves against the DataContext.
        /// </summary>
        private void LengthTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            BindingExpression? bindingExpression = GetBindingExpression(TextProperty);
            Binding? binding = bindingExpression?.ParentBinding;

            if (binding is not null)
            {
                if (binding.Converter is not null && binding.ValidationRules.Count > 0)
                    return;

                Binding newBinding = new(binding.Path.Path);
                if (binding.Mode is not BindingMode.Default) newBinding.Mode = binding.Mode;
                if (binding.Delay is not 0) newBinding.Delay = binding.Delay;
                if (binding.StringFormat is not null) newBinding.StringFormat = binding.StringFormat;
                if (binding.UpdateSourceTrigger is not UpdateSourceTrigger.Default) newBinding.UpdateSourceTrigger = binding.UpdateSourceTrigger;
                newBinding.Converter = binding.Converter ?? new Converters.LengthConverter();
                // A binding with no rules of its own gets the length rule, view-model error
                // notification, Validation.Error events and a LostFocus trigger that overrides the
                // copied one.
                if (binding.ValidationRules.Count == 0)
                {
                    newBinding.ValidationRules.Add(new LengthBoxValidation());
                    newBinding.ValidatesOnNotifyDataErrors = true;
                    newBinding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
                    newBinding.NotifyOnValidationError = true;
                }
                else
                {
                    foreach (var rule in binding.ValidationRules)
                        newBinding.ValidationRules.Add(rule);

                }

                BindingExpressionBase update = BindingOperations.SetBinding(this, TextProperty, newBinding);
                bindingExpression = update as BindingExpression;
            }
            bindingExpression?.UpdateSource();
        }

        /// <summary>
        /// OriginalSource targets the TextBox that actually took focus.
        /// </summary>
        private void SelectAllText_OnGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox? textBox = e.OriginalSource as TextBox;
            if (textBox is null) return;
            textBox.SelectAll();
        }
        /// <summary>
        /// Clicks pass through only to an editable box that already has keyboard focus, so the
        /// caret can be placed. Otherwise the click is swallowed and focus is taken, and GotFocus
        /// then selects all, so the first click selects the whole value.
        /// </summary>
        private void IgonoreMouseClick_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox? textBox = sender as TextBox;
            if (textBox is null) return;

            if (textBox.IsReadOnly == false && textBox.IsKeyboardFocusWithin) return;

            e.Handled = true;
            bool focusedSet = textBox.Focus();
        }
        /// <summary>
        /// Defaults to 5 on each corner; no change callback is registered.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                nameof(CornerRadius),
                typeof(CornerRadius),
                typeof(LengthTextBox),
                new PropertyMetadata(new CornerRadius(5, 5, 5, 5))); // Default value

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Enter commits at once instead of waiting for LostFocus. On an error the caret goes to
        /// the end and focus stays. On success focus moves to the next element, wrapping around, or
        /// is cleared if nothing takes it.
        /// </summary>
        private void UpdateBindingSourceOnEnterKey(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox? textBox = sender as TextBox;
                BindingExpression? expression = textBox!.GetBindingExpression(TextBox.TextProperty);
                if(expression is not null)
                {
                    expression.UpdateSource();
                    if (expression.HasError)
                    {
                        textBox.CaretIndex = textBox.Text.Length;
                    }
                    else
                    {
                        TraversalRequest tRequest = new(FocusNavigationDirection.Next)
                        {
                            Wrapped = true
                        };

                        if(!textBox.MoveFocus(tRequest)) Keyboard.ClearFocus();
                    }
                }
            }
        }

        private void ValidateWithoutUpdate_OnTextInput(object sender, TextChangedEventArgs e)
        {
            // Step 1: Get textBox and current userInput value
            TextBox? textBox = sender as TextBox;
            string? userInput = textBox!.Text;
            BindingExpression? expression = textBox.GetBindingExpression(TextBox.TextProperty);

            // Step 2: Ignore all rounding while we are still actively editing the value
            if (userInput == "=" ||
                userInput == "= " ||
                userInput.EndsWith("-") ||
                userInput.EndsWith("- ")) 
                return;
            // Text that parses as zero, such as 0 or 0.0, also stops here without validating.
            if(double.TryParse(userInput, out double result) &&  result == 0)
                return;

            // Step 3: prefix '= ' if userInput starts with an operator
            if (userInput.StartsWith("+") ||
                userInput.StartsWith("-") ||
                userInput.StartsWith("/") ||
                userInput.StartsWith("*") ||
                userInput.StartsWith("+ ") ||
                userInput.StartsWith("- ") ||
                userInput.StartsWith("/ ") ||
                userInput.StartsWith("* ")
                )
            {
                // Text ending in = is left alone. Longer text gets = and a space in front, so +5
                // becomes = +5, and the caret moves to the end. That assignment raises TextChanged
                // again, and the second pass, starting with =, goes on to validation. A lone
                // operator falls through unprefixed.
                if (userInput.EndsWith("=") || userInput.EndsWith("-")) return;
                else if (userInput.Length > 1)
                {
                    textBox.Text = "= " + textBox.Text;
                    textBox.CaretIndex = textBox.Text.Length;
                    return;
                }
            }

            // Step 4: Get property the textBox is bound to
            if (expression is null) return;
            // Runs only when ValidationStateChecker reports validation on for Text. The last path
            // segment names the property, e.g. Size.Length gives Length.
            if (Support.ValidationStateChecker.IsValidationEnabled(this, TextBox.TextProperty, false))
            {
                string fullPath = expression.ParentBinding.Path.Path;
                string propertyName = fullPath.Split('.').LastOrDefault();
                
                var viewModel = GetViewModelFromPath(fullPath, textBox);

                if(!propertyName.IsNullOrEmpty() && viewModel is not null)
                {
                    // When no typed text is pending, the change notification and UpdateTarget
                    // refresh the text from the source. ValidateWithoutUpdate then runs the
                    // binding's rules without writing back to it.
                    if (!expression.IsDirty)
                    {
                        viewModel.NotifyPropertyChanged(propertyName);
                        expression.UpdateTarget();
                    }
                    bool isValid = expression.ValidateWithoutUpdate();
                }
            }
        }

        
        /// <summary>
        /// Acts only when an error is added whose content is an ErrorObject of type Error.
        /// </summary>
        private void TextBox_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                TextBox? textBox = e.Source as TextBox;

                BindingExpression? expression = textBox.GetBindingExpression(TextBox.TextProperty);

                if(((e.Error.ErrorContent as ErrorObject)?.ErrorType == ErrorType.Error))
                {
                    var fullPath = expression.ParentBinding.Path.Path;
                }
            }
        }
        /// <summary>
        /// A one-segment path uses the DataContext itself. A two-segment path such as Child.Length
        /// reads Child from the DataContext by reflection. Deeper paths, or objects that are not
        /// ValidationViewModelBase, give null. Any exception, such as a missing property, is logged
        /// and null is returned.
        /// </summary>
        private ValidationViewModelBase GetViewModelFromPath(string bindingPath, FrameworkElement element)
        {
            //Split path on full stop.
            var path = bindingPath.Split('.');
            ValidationViewModelBase? viewModel = default(ValidationViewModelBase);

            try
            {
                switch (path.Length)
                {
                    case 0:
                        return default;

                    case 1:
                        // Bind viewModel to the element's data context
                        viewModel = (element.DataContext as ValidationViewModelBase)!;
                        break;

                    case 2:
                        // look for the property on the element's data context
                        var dataContext = element.DataContext;
                        viewModel = dataContext!.GetType().GetProperty(path.FirstOrDefault())
                            .GetValue(dataContext) as ValidationViewModelBase;
                        break;
                }
            }
            catch (Exception ex)
            {
                VMLog.LogException(ex);
            }
            
            return viewModel;
        }
    }
}
