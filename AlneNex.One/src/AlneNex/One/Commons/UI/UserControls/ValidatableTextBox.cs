/*
 * Extends the standard text box so a bound Text value is committed or rolled back on purpose.
 * Enter pushes the text to the source and, when the value is valid and TabOnEnter is set, moves
 * focus on. Escape restores the source value, and losing focus commits valid text but reverts
 * invalid text. While typing, text is only validated and never written back; once an error is
 * showing, that check is debounced through a lazily created dispatcher timer. Mouse and focus
 * handling make a click into an unfocused box select its whole content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlneNex.One.Commons.UI.UserControls
{
    public class ValidatableTextBox : TextBox
    {
        /// <summary>
        /// Created only on the first delayed validation, so a box that never shows an error never
        /// allocates a timer.
        /// </summary>
        private readonly Lazy<DispatcherTimer> _validationTimer;
        /// <summary>
        /// Debounce interval in milliseconds. It is read only when the timer is created, so
        /// changing it after the first delayed validation leaves the interval as it was.
        /// </summary>
        private int _validationDelay = 200;

        public ValidatableTextBox()
        {
            _validationTimer = new Lazy<DispatcherTimer>(CreateValidationTimer);
        }

        public static readonly DependencyProperty SelectAllOnFocusProperty = DependencyProperty.Register(
            nameof(SelectAllOnFocus), typeof(bool), typeof(ValidatableTextBox), new PropertyMetadata(true));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(ValidatableTextBox),
            new PropertyMetadata(new CornerRadius(3)));

        public static readonly DependencyProperty TabOnEnterProperty = DependencyProperty.Register(
            nameof(TabOnEnter), typeof(bool), typeof(ValidatableTextBox), new PropertyMetadata(true));

        public bool SelectAllOnFocus
        {
            get => (bool)GetValue(SelectAllOnFocusProperty);
            set => SetValue(SelectAllOnFocusProperty, value);
        }

        public override void OnApplyTemplate()
        {
            if (Style == null)
            {
                // Without an explicit style the control would look up a style keyed by its own
                // type; a dynamic reference to the implicit TextBox style makes it take whatever
                // text box look the resources define.
                SetResourceReference(StyleProperty, typeof(TextBox));
            }
            
            base.OnApplyTemplate();
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        
        public bool TabOnEnter
        {
            get => (bool)GetValue(TabOnEnterProperty);
            set => SetValue(TabOnEnterProperty, value);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Keyboard focus, such as from Tab, selects the whole text. Mouse focus reaches this
            // point through OnPreviewMouseDown, which suppresses the click so the selection
            // survives.
            if (SelectAllOnFocus)
            {
                SelectAll();
            }

            base.OnGotFocus(e);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (SelectAllOnFocus)
            {
                if (!IsMouseCaptured)
                {
                    // An already focused box with no mouse capture lets the click through
                    // untouched, so the user can place the caret or drag a selection inside text
                    // they are editing.
                    if (IsKeyboardFocusWithin)
                    {
                        return;
                    }
                }

                // Marking the click handled stops the text box from moving the caret and
                // collapsing the selection that OnGotFocus makes when Focus is called next.
                e.Handled = true;
                Focus();
            }

            base.OnPreviewMouseDown(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter commits first. A failing value keeps focus here with the caret at the end,
                // and the early return leaves the key unhandled, so OnKeyDown still sees it and,
                // finding the error, does not tab away.
                BindingExpression be = BindingOperations.GetBindingExpression(this, TextProperty);
                if (be is not null)
                {
                    be.UpdateSource();
                    if (be.HasValidationError)
                    {
                        CaretIndex = Text.Length;
                        return;
                    }
                }
            }

            if (e.Key == Key.Escape)
            {
                // Escape discards the edit by copying the current source value back into Text;
                // without a binding only the caret moves.
                var be = BindingOperations.GetBindingExpression(this, TextProperty);
                if (be is not null)
                {
                    be.UpdateTarget();
                }
                
                CaretIndex = Text.Length;
            }
            
            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                BindingExpression be = BindingOperations.GetBindingExpression(this, TextProperty);
                if (be is not null)
                {
                    // Only with TabOnEnter and no error is the value written and focus moved to
                    // the next tab stop, wrapping from the last one to the first. The key is
                    // marked handled only if focus actually moved; otherwise it falls through to
                    // the base handling.
                    if (TabOnEnter)
                    {
                        if (!be.HasError)
                        {
                            be.UpdateSource();
                            TraversalRequest tRequest = new(FocusNavigationDirection.Next);
                            tRequest.Wrapped = true;
                            if (MoveFocus(tRequest))
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            
            base.OnKeyDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            BindingExpression be = BindingOperations.GetBindingExpression(this, TextProperty);
            // An invalid value is never committed on leaving: the check runs once more, then the
            // text reverts to the source value. A valid value is written to the source, and with
            // no binding nothing happens.
            if (be is not null && be.HasError)
            {
                be.ValidateWithoutUpdate();
                be.UpdateTarget();
                CaretIndex = Text.Length;
            }
            else
            {
                be?.UpdateSource();
            }

            base.OnLostFocus(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // While an error is shown, every keystroke restarts the timer, so with the default 200
            // ms, three keys typed 100 ms apart give one check 200 ms after the last. Without an
            // error the text is checked at once, so a new error appears immediately.
            if (Validation.GetHasError(this))
            {
                DelayedValidation();
            }
            else
            {
                OnValidateWithoutUpdate();
            }

            base.OnTextChanged(e);
        }
        
        public int ValidationDelay
        {
            get => _validationDelay;
            set => _validationDelay = value;
        }

        private void DelayedValidation()
        {
            // Stop followed by Start restarts the countdown from zero, which is what turns the
            // delay into a debounce.
            _validationTimer.Value.Stop();
            _validationTimer.Value.Start();
        }

        private DispatcherTimer CreateValidationTimer()
        {
            // Called from OnTextChanged, the current dispatcher is the UI thread's, so the tick
            // runs where the binding can be used; Background priority lets input and rendering go
            // first.
            return new DispatcherTimer(TimeSpan.FromMilliseconds(ValidationDelay),
                DispatcherPriority.Background, TimerTickCallback, Dispatcher.CurrentDispatcher);
        }

        private void TimerTickCallback(object sender, EventArgs e)
        {
            // Stopping on the first tick makes the timer one-shot until DelayedValidation starts
            // it again.
            _validationTimer.Value.Stop();
            OnValidateWithoutUpdate();
        }

        /// <summary>
        /// Runs the binding's validation rules on the current text without writing to the source,
        /// so error visuals update while the source keeps its last committed value. Does nothing
        /// without a binding.
        /// </summary>
        protected virtual void OnValidateWithoutUpdate()
        {
            BindingOperations.GetBindingExpression(this, TextProperty)?.ValidateWithoutUpdate();
        }
    }
}
