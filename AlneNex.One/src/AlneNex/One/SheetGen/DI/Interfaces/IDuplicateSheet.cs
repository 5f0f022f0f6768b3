/*
 * Modeless single-sheet duplication window: the caller sets SelectedSheet and calls Show, and
 * TaskFinished and Closed report back.
 */
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.UI.Controls;
using System;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IDuplicateSheet
{
    event TaskFinishedHandler TaskFinished;
    event EventHandler Closed;

    SheetInfo SelectedSheet { get; set; }

    void Show();
}
