/*
 * Attached properties that put a premium icon adorner next to any UIElement: setting Position
 * places the icon, and PremiumIndicatorMargin offsets it.
 */
using System;
using System.Windows;
using System.Windows.Documents;

namespace AlneNex.One.Commons.License
{
    public static class PremiumAdornerHelper
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.RegisterAttached("Position", typeof(string),
            typeof(PremiumAdornerHelper), new PropertyMetadata(onPositionChanged));

        private static void onPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;

            if (element != null)
            {
                // A value that does not parse into the enum changes nothing, and existing adorners
                // stay.
                if(Enum.TryParse(e.NewValue?.ToString(), out PremiumIndicatorPoistions position))
                {
                    var layer = AdornerLayer.GetAdornerLayer(element);

                    var adorners = layer?.GetAdorners(element);
                    // Every adorner on the element is removed, not only premium icons, so a new
                    // position replaces the old icon and None just clears it.
                    if (adorners != null)
                    {
                        foreach (var adorner in adorners)
                        {
                            layer.Remove(adorner);
                        }
                    }
                    if (position == PremiumIndicatorPoistions.None) return;
                    // With no adorner layer, for example before the element sits under an
                    // AdornerDecorator, no icon is added. The margin is read only here, so
                    // changing it alone does not move an existing icon.
                    layer?.Add(new PremiumIconAdorner(element, position, GetPremiumIndicatorMargin(element)));
                } 
            } 
        }

        public static string GetPosition(UIElement element) => (string)element.GetValue(PositionProperty);

        public static void SetPosition(UIElement element, string value) => element.SetValue(PositionProperty, value);

        public static readonly DependencyProperty PremiumIndicatorMarginProperty =
            DependencyProperty.RegisterAttached("PremiumIndicatorMargin", typeof(Thickness), typeof(PremiumAdornerHelper),
                new PropertyMetadata(new Thickness(0)));

        public static Thickness GetPremiumIndicatorMargin(UIElement element) => (Thickness)element.GetValue(PremiumIndicatorMarginProperty);

        public static void SetPremiumIndicatorMargin(UIElement element, Thickness value) => element.SetValue(PremiumIndicatorMarginProperty, value);
    }
}
