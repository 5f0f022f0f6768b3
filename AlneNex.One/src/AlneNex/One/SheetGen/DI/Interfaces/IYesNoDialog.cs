/*
 * Modal yes/no dialog with a message, owner, startup location and settable width.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IYesNoDialog
{
    string Message { get; set; }

    bool? ShowDialog();
    Window Owner { get; set; }
    WindowStartupLocation WindowStartupLocation { get; set; }

    double Width { get; set; }
}
