/*
 * Modal parameter manager in which Init is a separate call from ShowDialog.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IParameterManager
{
    bool? ShowDialog();
    void Init();
    object DataContext { get; set; }
    Window Owner { get; set; }
}
