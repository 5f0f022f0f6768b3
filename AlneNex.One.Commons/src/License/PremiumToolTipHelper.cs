/*
 * Attached ToolTip property that turns a help string into a tool tip showing the premium icon
 * followed by wrapped text.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.Commons.License
{
    public static class PremiumToolTipHelper
    {
        /// <summary>
        /// Bind this to a ContentControl; its tool tip will show the premium icon followed by the help text.
        /// </summary>
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip",
            typeof(string), typeof(PremiumToolTipHelper), new PropertyMetadata(helpTextChanged));

        private static void helpTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ContentControl; 
            
            // Only ContentControl targets get a tool tip. Each change builds a new one and
            // replaces the control's ToolTip, and the PremiumTextBlock resource must be reachable
            // from the control.
            if (control != null)
            {
                var toolTip = new ToolTip();
                toolTip.Width = 370;
                var pnl = new StackPanel();
                pnl.Orientation = System.Windows.Controls.Orientation.Horizontal;

                pnl.Children.Add(new TextBlock { Style = control.FindResource("PremiumTextBlock") as Style, Margin = new Thickness(0, 0, 5, 0) });
                // The text is fixed at 350 px inside a 370 px tool tip. WrapWithOverflow breaks at
                // word boundaries and lets a longer single word run past the edge.
                pnl.Children.Add(new TextBlock { Text = e.NewValue?.ToString() ?? string.Empty, Width=350, TextWrapping = System.Windows.TextWrapping.WrapWithOverflow });
                
                toolTip.Content = pnl;
                control.ToolTip = toolTip;
            }
        }

        public static string GetToolTip(UIElement element) => (string)element.GetValue(ToolTipProperty);
        public static void SetToolTip(UIElement element, string value) => element.SetValue(ToolTipProperty, value);
    }
}
