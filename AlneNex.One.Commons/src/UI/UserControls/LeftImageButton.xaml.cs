/*
 * Button that shows an image to the left of its text; ImageSource and ButtonContent are dependency
 * properties so they can be bound, and the markup binds to them through the enclosing control.
 * Clicks on the inner button are re-raised as this control's Click with the control as sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for LeftImageButton.xaml
    /// </summary>
    public partial class LeftImageButton : UserControl
    {
        public LeftImageButton()
        {
            this.InitializeComponent();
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
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(LeftImageButton));
        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(string), typeof(LeftImageButton));

        private void btnWithImage_Click(object sender, RoutedEventArgs e)
        {
            // Skipped when no handler is attached, which would otherwise cause a null reference.
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }
    }
}
