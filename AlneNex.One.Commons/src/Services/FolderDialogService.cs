/*
 * Shows a folder picker by loading the Windows API Code Pack shell assembly at run time and
 * driving its CommonOpenFileDialog through reflection, so the library is not a compile-time
 * dependency. It returns the chosen path when the dialog result equals CommonFileDialogResult.Ok,
 * and otherwise returns an empty string. Any exception, including a missing assembly or null
 * options, is passed to the optional logger and the empty string is returned.
 */
using System;
using System.Reflection;
using System.Windows;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Services
{
    public static class FolderDialogService
    {
        public static string Show(FolderDiaglogOptions folderDiaglogOptions, ICustomLogger logger = null)
        {
            var result = string.Empty;
            object commonFileDialogObj = null;
            try
            {
                //load assembly
                var asm = Assembly.Load("Microsoft.WindowsAPICodePack.Shell");
                // get dialog type
                var commonFileDialog = asm.GetType("Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog");
                // create a new instance dialog
                commonFileDialogObj = Activator.CreateInstance(commonFileDialog);

                var isFolderPickerProperty = commonFileDialog.GetProperty("IsFolderPicker");
                // The null-conditional skips the property silently if the type has no
                // IsFolderPicker property.
                isFolderPickerProperty?.SetValue(commonFileDialogObj, true);
                if (!string.IsNullOrEmpty(folderDiaglogOptions.InitialDirectory))
                {
                    var initialDirectoryProperty = commonFileDialog.GetProperty("InitialDirectory");
                    initialDirectoryProperty?.SetValue(commonFileDialogObj, folderDiaglogOptions.InitialDirectory);
                }

                // With no owner window the parameterless ShowDialog overload is used; otherwise
                // the Window overload makes the dialog owned by that window.
                var showDialog = folderDiaglogOptions.Window is null ? commonFileDialog.GetMethod("ShowDialog", Type.EmptyTypes).Invoke(commonFileDialogObj, null) :
                    commonFileDialog.GetMethod("ShowDialog", new[] { typeof(Window) }).Invoke(commonFileDialogObj, new object[] { folderDiaglogOptions.Window });

                // Reads the Ok value of the library's result type by reflection so that it can be
                // compared with the boxed result of ShowDialog.
                var dialogResult = asm.GetType("Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult").GetField("Ok").GetValue(null);

                if (showDialog.Equals(dialogResult))
                {
                    // Can be null if the FileName property is missing or holds null.
                    result = commonFileDialog.GetProperty("FileName")?.GetValue(commonFileDialogObj)?.ToString();
                }
            }
            catch (Exception e)
            {
                logger?.LogMethodCallingException(e);
            }
            finally
            {
                (commonFileDialogObj as IDisposable)?.Dispose();
            }
            return result;
        }

    }
    /// <summary>
    /// Options for FolderDialogService.Show; both values are optional.
    /// </summary>
    public class FolderDiaglogOptions
    {
        public string InitialDirectory { get; set; }
        public Window Window { get; set; }
    }
}
