/*
 * Layout helpers for the premium adorners: the element as a FrameworkElement (to reach its
 * resources) and the element's own rectangle, in which its adorners are placed.
 */
using System.Windows;

namespace AlneNex.One.Commons.ControlExtender
{
    public static class UIElementExtensions
    {
        public static FrameworkElement GetFrameworkElement(this UIElement element)
        {
            return element as FrameworkElement;
        }

        public static Rect GetRect(this UIElement element)
        {
            return new Rect(new Point(0, 0), element.RenderSize);
        }
    }
}
