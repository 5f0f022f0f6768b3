// Stand-in for Syncfusion's WPF SfCircularProgressBar (outside library, not served): a WPF ProgressBar whose Progress is its value.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Syncfusion.UI.Xaml.ProgressBar
{
    public class SfCircularProgressBar : System.Windows.Controls.ProgressBar
    {
        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register(
            "Progress", typeof(double), typeof(SfCircularProgressBar),
            new FrameworkPropertyMetadata(0d, (d, e) => ((RangeBase)d).Value = (double)e.NewValue));

        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }
    }
}
