/*
 * Modeless main window contract with show, focus, owner, window state and a Closed event.
 */
using System;
using System.Windows;

namespace AlneNex.One.SheetGen.Models.Interfaces;
public interface IMainWindow
{
    void Show();
    bool Focus();
    event EventHandler Closed;
    Window Owner { get; set; }

    WindowState WindowState { get; set; }
}
