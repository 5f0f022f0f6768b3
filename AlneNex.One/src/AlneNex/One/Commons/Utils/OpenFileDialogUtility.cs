/*
 * Shows the WPF open-file dialog for one file or several and returns the chosen paths, never null.
 * A cancelled or closed dialog returns an empty string or an empty array.
 */
using System;
using Microsoft.Win32;

namespace AlneNex.One.Commons.Utils
{
    public static class OpenFileDialogUtility
    {
        public static string GetFilePath(string filter, string initialDirectory = "")
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            // A blank directory leaves the dialog at its own default location.
            if (!string.IsNullOrWhiteSpace(initialDirectory))
            {
                openFileDialog.InitialDirectory = initialDirectory;
            }
            bool? dialogResult = openFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true counts as a choice.
            if (dialogResult == true)
            {
                return openFileDialog.FileName;
            }
            return string.Empty;
        }

        public static string[] BrowseFiles(string filter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            openFileDialog.Multiselect = true;
            var dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == true)
            {
                return openFileDialog.FileNames;
            }
            return Array.Empty<string>();
        }
    }
}
