/*
 * Minimal modal window contract for adding items to a view/sheet set.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;

public interface IAddToViewSheetSetWindow
{
    object DataContext { get; set; }

    Window Owner { get; set; }

    bool? ShowDialog();
}
