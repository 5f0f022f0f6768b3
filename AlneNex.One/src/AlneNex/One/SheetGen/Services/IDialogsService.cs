/*
 * Dialog helpers that each return a bool?: confirm, info, export finished with a path, and
 * cache-clear confirmation.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.Services;
public interface IDialogsService
{
    bool? ShowConfirmDialog(string content);
    bool? ShowInfoDialog(string content);
    bool? ShowExportFinishedDialog(string content, string filePath);
    bool? ShowConfirmClearingCacheDialog();
}
