/*
 * The file dialogs the exporters ask the user for a path with. Written from those callers.
 */
using Microsoft.Win32;

namespace Support
{
    internal static class UiInteractions
    {
        /// <summary>The path the user picks to save to, in the folder given; empty when cancelled.</summary>
        internal static string GetFileNameToSave(string filter, string folder)
        {
            var dialog = new SaveFileDialog { Filter = filter, InitialDirectory = folder ?? string.Empty };
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }

        /// <summary>The existing file the user picks; empty when cancelled.</summary>
        internal static string GetFileNameToOpen(string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter, CheckFileExists = true };
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }
    }
}
