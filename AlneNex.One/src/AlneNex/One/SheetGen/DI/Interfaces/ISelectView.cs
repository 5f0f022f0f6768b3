/*
 * Modal view picker exposing the chosen ViewManagerView, a RemoveView flag and an integer default
 * display type.
 */
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface ISelectView
{
    bool? ShowDialog();

    Window Owner { get; set; }

    bool RemoveView { get; set; }

    int DefaultDisplayType { get; set; }

    ViewManagerView SelectedView { get; set; }
}
