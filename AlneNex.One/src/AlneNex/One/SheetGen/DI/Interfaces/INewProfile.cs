/*
 * Modal dialog contract for creating a new profile.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface INewProfile
{
    object DataContext { get; set; }
    Window Owner { get; set; }
    bool? ShowDialog();
}
