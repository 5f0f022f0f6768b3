/*
 * Wraps a WPF ProgressBar and a percentage TextBlock behind its own Text, Minimum, Maximum and
 * Value dependency properties. Each property-changed callback copies the new value straight onto
 * the matching inner control, so bindings to this control drive the visible bar. The percentage
 * text starts as "0%" both on load and after Reset. On load the control has its window's view
 * model bind its commands and logs that it loaded.
 */
using System.Windows;
using System.Windows.Controls;
using Support;

namespace AlneNex.One.OneFilter.ContainsFeature.UI.Controls
{
    public partial class CustomProgressBar
    {
        public CustomProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Change callbacks do not run for the default value, so "0%" never reaches percentText
        /// through OnTextChanged; Text_OnLoaded writes it instead.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(CustomProgressBar), new PropertyMetadata("0%",OnTextChanged));

        /// <summary>
        /// As with Text, the callbacks never see these 0 and 100 defaults, so the inner bar keeps
        /// its own range until Minimum or Maximum is actually changed.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof(double), typeof(CustomProgressBar), new PropertyMetadata(0d, OnMinimumChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(double), typeof(CustomProgressBar), new PropertyMetadata(100d, OnMaximumChanged));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(CustomProgressBar), new PropertyMetadata(0d, OnValueChanged));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (CustomProgressBar)d;
            c.percentText.Text = c.Text;
        }

        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (CustomProgressBar)d;
            c.progressBar.Minimum = c.Minimum;
        }

        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (CustomProgressBar)d;
            c.progressBar.Maximum = c.Maximum;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (CustomProgressBar)d;
            c.progressBar.Value = c.Value;
        }

        private void Text_OnLoaded(object sender, RoutedEventArgs e) => percentText.Text = "0%";

        /// <summary>
        /// The bar and Value are both zeroed because setting Value to 0 when it is already 0 raises
        /// no callback. percentText is written directly, so the Text property keeps its previous
        /// value.
        /// </summary>
        public void Reset()
        {
            percentText.Text = "0%";
            progressBar.Value = 0;
            Value = 0;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow needs the control to sit in a window's visual tree, which holds
            // once Loaded is raised.
            var w = Window.GetWindow(this);
            w.GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
            infoText.Text = Holder1064.Text + " ";
        }
    }
}
