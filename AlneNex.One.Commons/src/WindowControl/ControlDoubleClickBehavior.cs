/*
 * Attached behaviour that runs an ICommand when a WPF Control is double-clicked. Setting
 * ExecuteCommand in XAML fires OnCommandChanged, which subscribes one shared static handler to the
 * control's MouseDoubleClick. On each double-click, that handler reads back the command and the
 * ExecuteCommandParameter window stored on the same control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using AlneNex.One.Foundation.Utilities;

namespace AlneNex.One.Commons.WindowControl
{
    public static class ControlDoubleClickBehavior
    {
        /// <summary>
        /// The change callback is what wires the double-click, because setting the property alone
        /// attaches nothing.
        /// </summary>
        public static readonly DependencyProperty ExecuteCommand =
                DependencyProperty.RegisterAttached("ExecuteCommand", typeof(ICommand), typeof(ControlDoubleClickBehavior), new PropertyMetadata(null, OnCommandChanged));

        public static readonly DependencyProperty ExecuteCommandParameter =
                DependencyProperty.RegisterAttached("ExecuteCommandParameter", typeof(Window), typeof(ControlDoubleClickBehavior));






        public static ICommand GetExecuteCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ExecuteCommand);
        }

        public static void SetExecuteCommand(DependencyObject obj, ICommand command)
        {
            obj.SetValue(ExecuteCommand, command);
        }

        //parameters
        public static Window GetExecuteCommandParameter(DependencyObject obj)
        {
            return (Window)obj.GetValue(ExecuteCommandParameter);
        }

        public static void SetExecuteCommandParameter(DependencyObject obj, ICommand command)
        {
            obj.SetValue(ExecuteCommandParameter, command);
        }



        private static void OnCommandChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Elements that are not a Control are ignored, since Control is what exposes
            // MouseDoubleClick.
            if (sender is Control element)
            {
                // The handler delegate is created on first use and cached, so every control shares
                // one instance.
                var handler = DoubleClickHandlerCache.doubleClickHandler ?? (DoubleClickHandlerCache.doubleClickHandler = new MouseButtonEventHandler(OnMouseDoubleClick));
                element.MouseDoubleClick -= handler;
                element.MouseDoubleClick += handler;
            }
        }

        private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is Control element)
            {
                var command = (ICommand)element.GetValue(ExecuteCommand);
                var parameter = element.GetValue(ExecuteCommandParameter);

                // CanExecute receives the mouse event args, while Execute receives the stored
                // window parameter.
                if (command != null && command.CanExecute(e))
                {
                    command.Execute(parameter);
                }
            }
        }

        private static class DoubleClickHandlerCache
        {
            public static MouseButtonEventHandler doubleClickHandler;
        }
    }
}
