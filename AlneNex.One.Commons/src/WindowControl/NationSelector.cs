/*
 * Visibility of a window's language (nation) selector, the LanguageMenu of its title bar.
 */
using System.Windows;

namespace AlneNex.One.Commons.WindowControl
{
    public static class NationSelector
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.RegisterAttached(
            "Visibility", typeof(Visibility), typeof(NationSelector), new PropertyMetadata(Visibility.Visible));

        public static Visibility GetVisibility(DependencyObject element) => (Visibility)element.GetValue(VisibilityProperty);

        public static void SetVisibility(DependencyObject element, Visibility value) => element.SetValue(VisibilityProperty, value);
    }
}
