/*
 * Modal confirmation for clearing the cache; the answer comes back as ShowDialog's bool?.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IConfirmClearCache
{
    bool? ShowDialog();
    Window Owner { get; set; }
}
