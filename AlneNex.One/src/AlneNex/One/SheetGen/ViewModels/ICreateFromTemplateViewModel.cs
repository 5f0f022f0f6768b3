/*
 * View model for creating sheets from a template. NumberToCreate is entered as a string,
 * CreateOptions is get-only, and Initialize receives the candidate sheets and the preselected one.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace AlneNex.One.SheetGen.ViewModels;
public interface ICreateFromTemplateViewModel<TSheet> : ICommonViewModel where TSheet : ISheetModel
{
    string NumberToCreate { get; set; }
    CreateSheetOptions<TSheet> CreateOptions { get; }
    ICollectionView SheetsCollectionView { get; }
    ICommand ApplyOrCloseCmd { get; }
    void Initialize(IEnumerable<ISheetModel> sheets, ISheetModel selectedItem);
}
