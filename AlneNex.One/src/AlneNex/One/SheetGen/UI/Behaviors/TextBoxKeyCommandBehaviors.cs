/*
 * Behavior that runs a bound command when chosen keys are pressed in a TextBox. Attaching
 * subscribes OnKeyDown to either KeyDown or PreviewKeyDown, depending on UsePreview, and parses
 * the Keys string; changing Keys parses it again. Each key press is checked against the parsed key
 * set. The command receives CommandParameter or, when that is null, the box's current text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.SheetGen.UI.Behaviors
{
    public partial class TextBoxKeyCommandBehavior : Microsoft.Xaml.Behaviors.Behavior<TextBox>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(TextBoxKeyCommandBehavior), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(TextBoxKeyCommandBehavior), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty KeysProperty =
            DependencyProperty.Register(
                "Keys",
                typeof(string),
                typeof(TextBoxKeyCommandBehavior),
                new PropertyMetadata("Enter", OnKeysChanged));

        /// <summary>
        /// When true, the tunneling PreviewKeyDown is used, which lets the command run before the
        /// TextBox handles the key itself. The default uses the bubbling KeyDown, which the TextBox
        /// may already have consumed for keys it handles on its own.
        /// </summary>
        public static readonly DependencyProperty UsePreviewProperty =
            DependencyProperty.Register(
                "UsePreview",
                typeof(bool),
                typeof(TextBoxKeyCommandBehavior),
                new PropertyMetadata(false, OnUsePreviewChanged));

        /// <summary>
        /// Defaults to true, so a key that ran the command is marked handled and goes no further up
        /// the tree.
        /// </summary>
        public static readonly DependencyProperty MarkEventHandledProperty =
            DependencyProperty.Register(
                "MarkEventHandled",
                typeof(bool),
                typeof(TextBoxKeyCommandBehavior),
                new PropertyMetadata(true));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public string Keys
        {
            get { return (string)GetValue(KeysProperty); }
            set { SetValue(KeysProperty, value); }
        }
        public bool UsePreview
        {
            get { return (bool)GetValue(UsePreviewProperty); }
            set { SetValue(UsePreviewProperty, value); }
        }
        public bool MarkEventHandled
        {
            get { return (bool)GetValue(MarkEventHandledProperty); }
            set { SetValue(MarkEventHandledProperty, value); }
        }
        /// <summary>
        /// Guards against subscribing twice and against removing a handler that was never added.
        /// </summary>
        bool isAttached = false;
        /// <summary>
        /// Whether the handler was added to PreviewKeyDown rather than KeyDown.
        /// </summary>
        bool attachedToPreview = false;
        /// <summary>
        /// Keys that trigger the command. OnKeyDown ignores every key press while this set is
        /// empty.
        /// </summary>
        HashSet<Key> keyDowns = new HashSet<Key>();
        protected override void OnAttached()
        {
            base.OnAttached();
            AttachEvent();
            ParseKeyString(this.Keys);
        }
        protected override void OnDetaching()
        {
            DetachEvent();
            base.OnDetaching();
        }
        void AttachEvent()
        {
            if (isAttached || this.AssociatedObject == null)
            {
                return;
            }
            if (this.UsePreview)
            {
                this.AssociatedObject.PreviewKeyDown += OnKeyDown;
            }
            else
            {
                this.AssociatedObject.KeyDown += OnKeyDown;
            }
            attachedToPreview = this.UsePreview;
            isAttached = true;
        }
        void DetachEvent()
        {
            if (isAttached == false || this.AssociatedObject == null)
            {
                return;
            }
            if (this.attachedToPreview)
            {
                this.AssociatedObject.PreviewKeyDown -= OnKeyDown;
            }
            else
            {
                this.AssociatedObject.KeyDown -= OnKeyDown;
            }
            isAttached = false;
        }
        static void OnKeysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBoxCommandBehavior = d as TextBoxKeyCommandBehavior;
            textBoxCommandBehavior.ParseKeyString(textBoxCommandBehavior.Keys);
        }
        static void OnUsePreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBoxCommandBehavior = d as TextBoxKeyCommandBehavior;
            textBoxCommandBehavior.DetachEvent();
            textBoxCommandBehavior.AttachEvent();
        }

        /// <summary>
        /// Takes the keys of the Keys text, separated by commas, as the keys that run the command;
        /// names that are no key are passed over.
        /// </summary>
        private void ParseKeyString(string keys)
        {
            keyDowns.Clear();
            foreach (var name in (keys ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (ParseKeyString(name, out Key key))
                    keyDowns.Add(key);
            }
        }

        /// <summary>
        /// Turns one key name into a Key value. A single digit gets a D prefix, since the Key enum
        /// names the top-row digits D0 to D9, so "5" gives Key.D5. Any other text is parsed
        /// case-insensitively, so "a" gives Key.A and "enter" gives Key.Enter. An unknown name
        /// makes Enum.Parse throw, and the method then returns false with key left as Key.None.
        /// </summary>
        private bool ParseKeyString(string keyString, out Key key)
        {
            key = Key.None;
            try
            {
                if (keyString.Length == 1)
                {
                    if (char.IsNumber(keyString[0]))
                    {
                        key = (Key)Enum.Parse(typeof(Key), "D" + keyString, true);
                        return true;
                    }
                }
                key = (Key)Enum.Parse(typeof(Key), keyString, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (keyDowns.Count == 0 || keyDowns.Contains(e.Key) == false)
            {
                return;
            }

            // A null CommandParameter falls back to the text typed so far, so a search box can
            // pass its contents to the command without a separate binding.
            var commandParameter = this.CommandParameter;
            if (commandParameter == null)
            {
                commandParameter = this.AssociatedObject.Text;
            }
            // The command runs only if CanExecute accepts the chosen parameter. When it does not,
            // the event is left unhandled even if MarkEventHandled is true.
            if (this.Command != null && this.Command.CanExecute(commandParameter))
            {
                this.Command.Execute(commandParameter);
                if (MarkEventHandled)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
