/*
 * Modal view-duplication dialog exposing the number of copies, a data context, an owner and a
 * Closed event.
 */
using System;
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IDuplicateView
{
    event EventHandler Closed;

    int NumberOfCopies { get; set; }

    bool? ShowDialog();
    object DataContext { get; set; }
    Window Owner { get; set; }
}
