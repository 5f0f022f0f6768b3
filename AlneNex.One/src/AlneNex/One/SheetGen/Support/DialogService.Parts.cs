/*
 * The rest of DialogService: its dialogs open over the sheet manager's window when it is open.
 */
using System.Linq;
using System.Windows;

namespace Support
{
    internal partial class DialogService
    {
        private static void SetOwner(Window window)
        {
            var owner = System.Windows.Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && !ReferenceEquals(w, window));
            if (owner != null)
                window.Owner = owner;
        }
    }
}
