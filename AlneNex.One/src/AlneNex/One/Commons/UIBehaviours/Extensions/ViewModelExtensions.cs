/*
 * Helpers the view models call on themselves and on their lists: the open window whose data
 * context is the view model, the items of a list as its default collection view shows them
 * (filtered and sorted), and a trace line naming the method that ran.
 */
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.UIBehaviours.Extensions
{
    public static class ViewModelExtensions
    {
        public static Window FindWindow(this object viewModel)
        {
            var application = System.Windows.Application.Current;
            if (application == null) return null;
            return application.Windows.Cast<Window>().FirstOrDefault(w => ReferenceEquals(w.DataContext, viewModel));
        }

        public static IEnumerable CurrentItems(this IEnumerable items)
        {
            return CollectionViewSource.GetDefaultView(items)?.Cast<object>().ToList() ?? items.Cast<object>().ToList();
        }

        public static void Log(this object source, [CallerMemberName] string memberName = "")
        {
            Trace.WriteLine($"{source?.GetType().Name}.{memberName}");
        }
    }
}
