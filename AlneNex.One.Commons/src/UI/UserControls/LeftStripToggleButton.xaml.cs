/*
 * Shows one of two captions beside a coloured strip: ToggleContent while the inner ToggleButton is
 * checked, and ButtonContent otherwise. IsChecked is bound two-way between the inner ToggleButton
 * and this control, so either side can change the state. The caption is written in code rather
 * than bound, so it is set only when the control loads and on each Checked or Unchecked event, all
 * through SetIconOnIsChecked. Clicks are raised again as this control's own Click event.
 */
using AlneNex.One.Commons.UI.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for LeftStripToggleButton.xaml
    /// </summary>
    public partial class LeftStripToggleButton : UserControl
    {
        public event RoutedEventHandler Click;
        public LeftStripToggleButton()
        {
            InitializeComponent();
            // Checked and Unchecked fire only when the state changes, so a button that starts
            // unset would otherwise show no caption. Running on Loaded also reads the content
            // properties after XAML has set them.
            this.Loaded += (s, e) =>
            {
                SetIconOnIsChecked();
            };
        }


        public static readonly DependencyProperty StripColorProperty = DependencyProperty
            .Register(
            "StripColor", typeof(Color), typeof(LeftStripToggleButton),
            new PropertyMetadata(default(Color)));

        public static readonly DependencyProperty ButtonContentProperty = DependencyProperty
            .Register(
            "ButtonContent", typeof(string), typeof(LeftStripToggleButton),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Nullable to match ToggleButton.IsChecked. The default is null, which SetIconOnIsChecked
        /// treats like false.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty
            .Register(
            "IsChecked", typeof(bool?), typeof(LeftStripToggleButton),
            new PropertyMetadata(default(bool?)));

        public static readonly DependencyProperty ToggleContentProperty = DependencyProperty
            .Register(
            "ToggleContent", typeof(string), typeof(LeftStripToggleButton),
            new PropertyMetadata(default(string)));

        public Color StripColor
        {
            get { return (Color)GetValue(StripColorProperty); }
            set { SetValue(StripColorProperty, value); }
        }

        public string ButtonContent
        {
            get { return (string)GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        public string ToggleContent
        {
            get { return (string)GetValue(ToggleContentProperty); }
            set { SetValue(ToggleContentProperty, value); }
        }

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        private void btnWithImage_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, new MyEventArgs());
            }
        }

        private void btnWithImage_Checked(object sender, RoutedEventArgs e)
        {
            SetIconOnIsChecked();
        }

        private void btnWithImage_Unchecked(object sender, RoutedEventArgs e)
        {
            SetIconOnIsChecked();
        }
        /// <summary>
        /// To set Icon through IsChecked property
        /// </summary>
        private void SetIconOnIsChecked()
        {
            // Only true picks ToggleContent, and false and null both fall to ButtonContent. For
            // example, with ToggleContent "Hide" and ButtonContent "Show", checking the button
            // shows "Hide" and unchecking it shows "Show".
            if (StripToggle.IsChecked == true)
            {
                StateLabel.Text = this.ToggleContent;
            }
            else
            {
                StateLabel.Text = this.ButtonContent;
            }
        }
    }
}
