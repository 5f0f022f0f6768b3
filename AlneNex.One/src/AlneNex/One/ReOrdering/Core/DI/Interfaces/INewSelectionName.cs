/*
 * Contract for naming a selection: existing and filtered names, a Save or Update mode, a Result
 * flag and a get-only OnClose action.
 */
using AlneNex.One.ReOrdering.Core.Models.Enums;
using System;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface INewSelectionName
{
    List<string> ItemsNames { get; set; }
    List<string> FilterItemsNames { get; set; }
    bool Result { get; set; }
    Action OnClose { get; }
    SavingMode Mode { get; set; }
    string SelectionName { get; set; }
    void SaveSelection(string modeName);
}
