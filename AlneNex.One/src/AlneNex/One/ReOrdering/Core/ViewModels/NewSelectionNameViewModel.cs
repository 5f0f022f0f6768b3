/*
 * Backs the dialog that names a saved selection. It knows the names of the existing saved
 * selections and filters; the dialog's Save or Update button calls SaveSelection with its mode,
 * which records the mode, marks the result and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public class NewSelectionNameViewModel : ViewModelBase, INewSelectionName
{
    private string _selectionName;
    private Action _onClose;

    public NewSelectionNameViewModel(IEnumerable<string> filterNames, IEnumerable<string> selectionNames)
    {
        FilterItemsNames = filterNames?.ToList() ?? new List<string>();
        ItemsNames = selectionNames?.ToList() ?? new List<string>();
    }

    public List<string> ItemsNames { get; set; }

    public List<string> FilterItemsNames { get; set; }

    public bool Result { get; set; }

    public Action OnClose => _onClose;

    public SavingMode Mode { get; set; }

    public string SelectionName
    {
        get => _selectionName;
        set => SetProperty(ref _selectionName, value);
    }

    [BindableMethod(nameof(SaveSelection))]
    public void SaveSelection(string modeName)
    {
        Mode = Enum.TryParse(modeName, out SavingMode mode) ? mode : SavingMode.Save;
        Result = !string.IsNullOrWhiteSpace(SelectionName);
        _onClose?.Invoke();
    }

    /// <summary>
    /// Shows the naming dialog over the owner and returns whether a name was given.
    /// </summary>
    public bool ShowDialog(Window owner)
    {
        var window = new NewNameWindow();
        window.SetViewModel(this);
        window.Owner = owner;
        _onClose = window.Close;
        window.ShowDialog();
        return Result;
    }
}
