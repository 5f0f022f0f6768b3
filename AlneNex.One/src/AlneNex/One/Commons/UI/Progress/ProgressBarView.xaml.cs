/*
 * Progress display control that exposes a range, the current value and two status strings as
 * dependency properties for its XAML. The value and status setters queue the change on the
 * control's dispatcher at Background priority instead of applying it directly, so code on any
 * thread can call them. Minimum and Maximum are set directly and need the UI thread.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;

namespace AlneNex.One.Commons.UI.Progress
{
    /// <summary>
    /// Interaction logic for ProgressBarView.xaml
    /// </summary>
    public partial class ProgressBarView : UserControl
    {
        public ProgressBarView()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof(double), typeof(ProgressBarView), new PropertyMetadata(0.0));

        /// <summary>
        /// Together with Minimum this gives a default range of 0 to 100, so ProgressValue reads as
        /// a percentage unless the range is changed.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(double), typeof(ProgressBarView), new PropertyMetadata(100.0));

        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register(
            nameof(ProgressValue), typeof(double), typeof(ProgressBarView), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ProgressStatusProperty = DependencyProperty.Register(
            nameof(ProgressStatus), typeof(string), typeof(ProgressBarView), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TotalStatusProperty = DependencyProperty.Register(
            nameof(TotalStatus), typeof(string), typeof(ProgressBarView), new PropertyMetadata(string.Empty));
        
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

        public double ProgressValue
        {
            get => (double)GetValue(ProgressValueProperty);
            set
            {
                // The new value lands only once the dispatcher reaches Background work, so reading
                // ProgressValue right after setting it can still return the old value. Bindings
                // and XAML set the dependency property directly and skip this queueing.
                Dispatcher.BeginInvoke(()  => SetValue(ProgressValueProperty, value), DispatcherPriority.Background);
            }
        }

        public string ProgressStatus
        {
            get => (string)GetValue(ProgressStatusProperty);
            set
            {
                // Same queued update as ProgressValue; the default is an empty string.
                Dispatcher.BeginInvoke(()  => SetValue(ProgressStatusProperty, value), DispatcherPriority.Background);
            }
        }

        public string TotalStatus
        {
            get => (string)GetValue(TotalStatusProperty);
            set
            {
                Dispatcher.BeginInvoke(() => SetValue(TotalStatusProperty, value), DispatcherPriority.Background);
            }
        }
    }
}
