/*
 * Shows the program's modal dialogs and returns their nullable result. Each window gets its owner
 * through SetOwner, except the info dialog, which goes through the common message window.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.UI.Windows;
using System.Windows;
using ShowMessage = AlneNex.One.Commons.UI.Windows.ShowMessage;

namespace Support
{
    internal partial class DialogService : IDialogsService
    {
        public bool? ShowConfirmDialog(string content)
        {
            var confirmWindow = new YesNoWindow(content);
            SetOwner(confirmWindow);
            return confirmWindow.ShowDialog();
        }

        public bool? ShowInfoDialog(string content)
        {
            return ShowMessage.Show(content, 250);
        }

        public bool? ShowExportFinishedDialog(string content, string filePath)
        {
            // The message and the file path are set on the window's messge and ftotal members
            // before it is shown.
            var win = new ExportFinished(){ Message = content, FilePath = filePath };
            SetOwner(win);
            return win.ShowDialog();
        }

        public bool? ShowConfirmClearingCacheDialog()
        {
            var win = new ConfirmClearCaching();
            SetOwner(win);
            return win.ShowDialog();
        }
    }
}
