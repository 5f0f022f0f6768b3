/*
 * Modal builder window that exposes a data context, an owner and an IsBuildNumber flag.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IBuilderWindow
{
    bool? ShowDialog();
    object DataContext { get; set; }
    Window Owner { get; set; }
    bool IsBuildNumber { get; set; }
}
