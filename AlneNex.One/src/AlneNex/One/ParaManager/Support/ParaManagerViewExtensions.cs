/*
 * View helpers the ParaManager view models and views call as extension methods, under the
 * namespace they import: a safe cast, the UI-thread check, the property a combo box's value is
 * bound to, change notification of a whole model, finding a parent element, and a Revit set as a
 * list. Written from those callers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.UIBehaviours.Extensions
{
    public static class ParaManagerViewExtensions
    {
        /// <summary>The object as T, or null when it is none.</summary>
        public static T TryGetAs<T>(this object source) where T : class => source as T;

        /// <summary>Throws when called from a thread other than the application's UI thread.</summary>
        public static void ThrowIFNotOnMainThread(this object source)
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                throw new InvalidOperationException("This must run on the UI thread.");
            }
        }

        /// <summary>The name of the property the element's given property is bound to (the binding's path).</summary>
        public static string GetName(this FrameworkElement element, DependencyProperty property) =>
            BindingOperations.GetBinding(element, property)?.Path?.Path ?? string.Empty;

        /// <summary>Tells the bindings that every property of the model may have changed.</summary>
        public static void NotifyOfPropertyChange(this Commons.ViewModels.ViewModelBase viewModel, object model)
        {
            viewModel.OnPropertyChanged(string.Empty);
        }

        public static bool IsNullorWhiteSpace(this string text) => string.IsNullOrWhiteSpace(text);

        public static bool IsNullOrWhiteSpace(this string text) => string.IsNullOrWhiteSpace(text);

        /// <summary>The items of a Revit set (such as the family manager's parameters) as a list.</summary>
        public static System.Collections.Generic.List<T> ConvertToList<T>(this System.Collections.IEnumerable items) => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<T>(items));

        /// <summary>The text in lower case; empty for none.</summary>
        public static string ToLowerSafe(this string text) => text?.ToLowerInvariant() ?? string.Empty;

        /// <summary>The nearest parent of type T in the visual tree, or null.</summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && parent is not T)
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
