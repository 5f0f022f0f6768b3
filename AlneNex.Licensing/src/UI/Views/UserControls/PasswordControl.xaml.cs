/*
 * A password entry that holds the same text in two editors: a PasswordBox for masked input and a
 * TextBox for plain input, with only one visible at a time. Pressing an eye icon swaps which
 * editor is shown and copies the current text into it first. A watermark box sits over the
 * editors; focusing it hides it and moves focus to the visible editor, and losing focus with that
 * editor empty shows it again. Every edit in either editor is pushed straight into the
 * DataContext's model, so the view model always holds what was typed.
 */
using AlneNex.Licensing.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlneNex.Licensing.UI.Views.UserControls
{
    public partial class PasswordControl : BaseUserControl
    {
        /// <summary>
        /// One-shot flag: when set, the next LostFocus puts keyboard focus back on this control and
        /// clears the flag instead of showing the watermark.
        /// </summary>
        bool isTabbed;

        public PasswordControl()
        {
            InitializeComponent();
        }

        public bool IsTabbed { get => isTabbed; set => isTabbed = value; }

        /// <summary>
        /// Reads from whichever editor is visible, but writes to both so a later swap shows the
        /// same value; each write raises its editor's change event, which passes the value to the
        /// view model.
        /// </summary>
        public string Text
        {
            get
            {
                // Only the PasswordBox is tested: once a reveal has collapsed it, the TextBox
                // holds the current text.
                if (passwordBox.Visibility != Visibility.Visible)
                {
                    return textBox.Text;
                }
                else
                {
                    return passwordBox.Password;
                }
            }
            set
            {
                passwordBox.Password = value;
                textBox.Text = value;
            }
        }

        /// <summary>
        /// Registered without metadata, so it defaults to null.
        /// </summary>
        public static readonly DependencyProperty WatermarkTextProperty =
           DependencyProperty.Register("WatermarkText", typeof(string), typeof(PasswordControl));
        public string WatermarkText
        {
            get { return (string)GetValue(WatermarkTextProperty); }
            set { SetValue(WatermarkTextProperty, value); }
        }

        /// <summary>
        /// With no metadata the default is Visibility.Visible, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty HideVisibilityIconProperty =
               DependencyProperty.Register("HideVisibilityIcon", typeof(Visibility), typeof(PasswordControl));
        public Visibility HideVisibilityIcon
        {
            get { return (Visibility)GetValue(HideVisibilityIconProperty); }
            set { SetValue(HideVisibilityIconProperty, value); }
        }

        public static readonly DependencyProperty HideKeyIconProperty =
               DependencyProperty.Register("HideKeyIcon", typeof(Visibility), typeof(PasswordControl));
        public Visibility HideKeyIcon
        {
            get { return (Visibility)GetValue(HideKeyIconProperty); }
            set { SetValue(HideKeyIconProperty, value); }
        }

        /// <summary>
        /// The tabbed flag wins over the watermark check; otherwise only the visible editor's
        /// emptiness counts, so stale text in the hidden editor never keeps the hint away.
        /// </summary>
        private void txtSearch_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.IsTabbed)
            {
                Keyboard.Focus(this);
                this.IsTabbed = false;
            }
            else if (string.IsNullOrEmpty(passwordBox.Password) && passwordBox.Visibility == Visibility.Visible ||
                string.IsNullOrEmpty(textBox.Text) && textBox.Visibility == Visibility.Visible)
            {
                watermarkTextBox.Visibility = Visibility.Visible;
            }
        }

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                WaterMarkSearch(textBox.Text);
            }
        }

        private void txtSearch_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox passwordBox)
            {
                WaterMarkSearch(passwordBox.Password);
            }
        }

        /// <summary>
        /// The offline licence view model is tested first, so a DataContext implementing both
        /// interfaces gets only its Password set; any other DataContext, including null, is left
        /// untouched.
        /// </summary>
        private void WaterMarkSearch(string text)
        {
            var wPFContent = DataContext;

            if (wPFContent is IOfflineLicenseViewModel offlineLicenseViewModel)
            {
                offlineLicenseViewModel.Model.Password = text;
            }
            else if (wPFContent is ILoginViewModel loginViewModel)
            {
                loginViewModel.Model.Password = text;
            }
        }

        /// <summary>
        /// Mirrors TextFocus, so clicking the hint lands the caret in the editor that is showing.
        /// </summary>
        private void txtWaterMarkSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            watermarkTextBox.Visibility = Visibility.Hidden;
            if (passwordBox.Visibility == Visibility.Visible)
            {
                passwordBox.Focus();
            }
            else
            {
                textBox.Focus();
            }
        }

        /// <summary>
        /// Copies the text before making the PasswordBox visible; setting Password raises
        /// PasswordChanged, which writes the same value to the model again.
        /// </summary>
        private void imgVisibilityOff_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            visibilityIcon.Visibility = Visibility.Visible;
            visibilityOffIcon.Visibility = Visibility.Collapsed;
            passwordBox.Password = textBox.Text;
            passwordBox.Visibility = Visibility.Visible;
            textBox.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The reverse swap: the TextBox takes the password before it is shown, and its TextChanged
        /// pushes the value to the model.
        /// </summary>
        private void imgVisibility_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            visibilityIcon.Visibility = Visibility.Collapsed;
            visibilityOffIcon.Visibility = Visibility.Visible;
            textBox.Text = passwordBox.Password;
            textBox.Visibility = Visibility.Visible;
            passwordBox.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Lets outside code focus the entry the same way a click on the hint does.
        /// </summary>
        public void TextFocus()
        {
            watermarkTextBox.Visibility = Visibility.Hidden;
            if (passwordBox.Visibility == Visibility.Visible)
            {
                passwordBox.Focus();
            }
            else
            {
                textBox.Focus();
            }
        }

        private void txtSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(this);
        }
    }
}
