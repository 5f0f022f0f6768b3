/*
 * Modeless bulk counterpart of sheet duplication that takes a list of TargetSheets instead of one
 * sheet and reports through TaskFinished and Closed.
 */
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.UI.Controls;
using System;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface IDuplicateSheetBulk
{
    event TaskFinishedHandler TaskFinished;
    event EventHandler Closed;

    List<SheetInfo> TargetSheets { get; set; }

    void Show();
}
