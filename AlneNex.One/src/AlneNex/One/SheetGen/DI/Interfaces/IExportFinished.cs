/*
 * SheetGen's own modal export-finished notice with message, path, owner and startup location; it
 * does not derive from IUIService.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;

public interface IExportFinished
{
    string Message { get; set; }

    string FilePath { get; set; }

    WindowStartupLocation WindowStartupLocation { get; set; }

    Window Owner { get; set; }

    bool? ShowDialog();
}
