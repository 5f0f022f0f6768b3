/*
 * Toggle button with an image on the left whose text switches between ButtonContent and
 * ToggleContent as it is checked or unchecked. IsChecked is bound two-way to the inner toggle, and
 * its Checked and Unchecked events, plus each Loaded event, call UpdateContent to refresh the
 * text. Clicks are re-raised as this control's Click with the control as sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for LeftImageToggleButton.xaml
    /// </summary>
    public partial class LeftImageToggleButton : UserControl
    {
        public LeftImageToggleButton()
        {
            this.InitializeComponent();
            // The text block has no binding of its own, so it stays empty until this first update
            // runs.
            this.Loaded += (s, e) =>
            {
                UpdateContent();
            };
        }

        public event RoutedEventHandler Click;

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public string ButtonContent
        {
            get { return (string)GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }
        /// <summary>
        /// Read only when the text is refreshed, so a later change shows only after the next toggle
        /// or load.
        /// </summary>
        public string ToggleContent { get; set; }
        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set
            {
                bool? checkTagValue = value;
                SetValue(IsCheckedProperty, checkTagValue);
            }
        }
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(LeftImageToggleButton));
        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(string), typeof(LeftImageToggleButton));
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(LeftImageToggleButton), new PropertyMetadata((bool?)false));

        private void btnWithImage_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }

        private void btnWithImage_Checked(object sender, RoutedEventArgs e)
        {
            this.UpdateContent();
        }

        private void btnWithImage_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UpdateContent();
        }

        private void UpdateContent()
        {
            // Only true shows ToggleContent; false and an indeterminate null both show
            // ButtonContent.
            if (this.toggleButton.IsChecked == true)
            {
                this.statusText.Text = this.ToggleContent;
            }
            else
            {
                this.statusText.Text = this.ButtonContent;
            }
        }
    }
}
