/*
 * Layers a placeholder TextBlock under a transparent TextBox and shows it only while the box is
 * empty. The control's Text, Watermark and BorderThickness properties feed the inner elements
 * through ElementName bindings. Each edit pushes the text to Text at once, re-raises TextChanged
 * from this control and re-checks the placeholder; gaining or losing focus re-checks it too.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for WatermarkTextBox.xaml
    /// </summary>
    public partial class WatermarkTextBox : UserControl
    {
        public WatermarkTextBox()
        {
            InitializeComponent();
        }
        public static readonly DependencyProperty CornerRadiusProperty =
           DependencyProperty.Register(
               "CornerRadius",
               typeof(string),
               typeof(WatermarkTextBox));

        /// <summary>
        /// Re-raised with this control as sender, after Text already holds the new value.
        /// </summary>
        public event TextChangedEventHandler TextChanged;

        public string CornerRadius
        {
            get { return (string)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Kept in step with the inner TextBox through its two-way binding; starts empty.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text",
                typeof(string),
                typeof(WatermarkTextBox),
                new UIPropertyMetadata(""));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }


        /// <summary>
        /// Placeholder text, "Search..." unless set.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(
                "Watermark",
                typeof(string),
                typeof(WatermarkTextBox),
                new UIPropertyMetadata("Search..."));
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }


        public static readonly DependencyProperty BorderThicknessProperty =
           DependencyProperty.Register(
                "BorderThickness",
                typeof(Thickness),
                typeof(WatermarkTextBox),
                new UIPropertyMetadata(new Thickness(1)));
        public Thickness BorderThickness
        {
            get { return (Thickness)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }


        public static readonly DependencyProperty SearchImageVisibilityProperty =
            DependencyProperty.Register(
                "SearchImageVisibility",
                typeof(Visibility),
                typeof(WatermarkTextBox),
                new UIPropertyMetadata(Visibility.Visible));

        public Visibility SearchImageVisibility
        {
            get { return (Visibility)GetValue(SearchImageVisibilityProperty); }
            set { SetValue(SearchImageVisibilityProperty, value); }
        }

        private void txtSearch_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateWatermark();
        }

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextChangedEventHandler handler = this.TextChanged;
            (sender as TextBox).GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (handler != null)
                handler(this, e);
            UpdateWatermark();

        }

        private void UpdateWatermark()
        {
            // Hidden rather than Collapsed keeps the placeholder's layout space. The TextBlock
            // ignores hit testing, so clicks on it reach the TextBox.
            if (SearchBox.Text.Length == 0)
                WatermarkBlock.Visibility = Visibility.Visible;
            else
                WatermarkBlock.Visibility = Visibility.Hidden; ;

        }

        private void txtSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            UpdateWatermark();
        }
    }
}
