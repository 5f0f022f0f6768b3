/*
 * Modal dialog contract for managing sheet parameters.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface ISheetsParameterManager
{
    bool? ShowDialog();
    object DataContext { get; set; }
    Window Owner { get; set; }
}
