/*
 * Modeless new-sheet window that exposes WindowState and Focus along with TaskFinished and Closed
 * events.
 */
using AlneNex.One.SheetGen.Delegates;
using System;
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface INewSheet
{
    event TaskFinishedHandler TaskFinished;
    event EventHandler Closed;

    WindowState WindowState { get; set; }

    void Show();
    bool Focus();
}
