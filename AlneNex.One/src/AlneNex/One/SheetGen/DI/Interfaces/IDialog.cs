/*
 * What every SheetGen dialog offers its callers: modal show with an owner, or show with a width or
 * over an owner, and whether the user completed it.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;

public interface IDialog
{
    Window Owner { get; set; }
    WindowStartupLocation WindowStartupLocation { get; set; }
    double Width { get; set; }
    bool? ShowDialog();
    bool IsDialogCompleted { get; }
    void ShowView(Window owner);
    void ShowView(double width);
}
