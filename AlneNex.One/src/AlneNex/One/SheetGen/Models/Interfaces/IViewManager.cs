/*
 * Modeless view manager window with two flags: whether it was opened from SheetGen and whether
 * SheetGen is open.
 */
using System;
using System.Windows;

namespace AlneNex.One.SheetGen.Models.Interfaces;
public interface IViewManager
{
    void Show();
    bool Focus();
    event EventHandler Closed;
    Window Owner { get; set; }
    bool IsOpenedFromSheetGen { get; set; }
    bool IsSheetGenOpen { get; set; }
    WindowState WindowState { get; set; }
}
