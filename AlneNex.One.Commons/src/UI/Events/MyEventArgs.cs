/*
 * The arguments the strip buttons pass with their own Click.
 */
using System.Windows;

namespace AlneNex.One.Commons.UI.Events
{
    public class MyEventArgs : RoutedEventArgs
    {
    }
}
