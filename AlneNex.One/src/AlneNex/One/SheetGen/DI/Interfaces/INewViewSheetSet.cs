/*
 * View/sheet set naming dialog holding the new name, a SheetGen SavingMode and the existing Sets,
 * with SaveProfile to act on them.
 */
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Models.Enums;
using System.Collections.ObjectModel;
using System.Windows;

namespace AlneNex.One.SheetGen.DI.Interfaces;
public interface INewViewSheetSet
{
    string NewName { get; set; }
    SavingMode Mode { get; set; }
    ObservableCollection<ViewSheetSetInfo> Sets { get; set; }
    Window Owner { get; set; }

    bool? ShowDialog();

    void SaveProfile();
}
