/*
 * Modal data-loading dialog that takes the modified sheets and two flags, ClearCache and
 * VMRefreshing.
 */
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.UI.Controls;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface ILoadData
{
    List<SheetInfo> ModifiedSheets { get; set; }
    bool ClearCache { get; set; }
    bool VMRefreshing { get; set; }

    bool? ShowDialog();
}
