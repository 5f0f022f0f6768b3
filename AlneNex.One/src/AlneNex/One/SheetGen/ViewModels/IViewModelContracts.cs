/*
 * View model contracts of the parameter, rename and placeholder panels.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using AlneNex.One.SheetGen.Models;
using Support;

namespace AlneNex.One.SheetGen.ViewModels;

/// <summary>
/// The two-list picker: available and used parameters with their selections and move commands.
/// </summary>
public interface ISwapParamsViewModel
{
    IList<SelectionParameter> SelectedUsedParams { get; set; }
    IList<SelectionParameter> SelectedAvailableParams { get; set; }
    bool IncludeProjInfoChecked { get; set; }
    ICollectionView UsedParamsCollectionView { get; }
    ICollectionView AvailableParamsCollectionView { get; }
    ICommand AddToUsedCmd { get; }
    ICommand RemoveFromUsedCmd { get; }
    ICommand MoveToBeginningCmd { get; }
    ICommand MoveUpCmd { get; }
    ICommand MoveDownCmd { get; }
    ICommand MoveToEndCmd { get; }
    ICommand ReloadCmd { get; }
    ICommand WindowLoadedCmd { get; }
    ICommand ApplyChangesCmd { get; }
}

/// <summary>
/// A parameters window bound to one sheet kind.
/// </summary>
public interface IParametersWindowViewModel<T> : IParametersWindowViewModel where T : ISheetModel
{
}

public interface ISheetParametersWindowViewModel : IParametersWindowViewModel<SheetInfo>
{
}

public interface IPlaceholderParametersWindowViewModel : IParametersWindowViewModel<PlaceholderSheet>
{
}

/// <summary>
/// The placeholders tab of the main window.
/// </summary>
public interface IPlaceholdersViewModel
{
    IList<PlaceholderSheet> PlaceholderSheets { get; }
    ICollectionView PlaceholderSheetsCollection { get; }
    string SearchText { get; set; }
    bool? AllItemsChecked { get; set; }
    ICommand ViewLoadedCmd { get; }
    ICommand ViewUnloadedCmd { get; }
    ICommand ApplyChangesCmd { get; }
    ICommand ClearCacheCmd { get; }
}
