/*
 * Links a placeholder-sheet grid to a cell-edit handler taken from a service container. Starting
 * an edit sets the view model's IsEditingSheet flag. Ending one passes the grid, the event and a
 * number-source delegate to the handler, applies the result and clears the flag; without the
 * handler a value typed in a parameter column goes to the row's parameter. The number source
 * joins placeholder sheets with existing sheets, so an edited number is checked against both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Support;
using AlneNex.One.SheetGen.Data;

namespace AlneNex.One.SheetGen.UI.Controls;

public partial class PlaceholdersControl
{
    private readonly ISheetCellEditHandler<PlaceholderSheet> _sheetsRepository;
    private readonly int _fixedColumns;
    private PlaceholdersViewModel2 _viewModel;

    private PlaceholdersViewModel2 ViewModel
    {
        // Read from DataContext on first use and then cached; a later DataContext change is not
        // seen here.
        get => _viewModel ??= (PlaceholdersViewModel2)DataContext;
    }

    public PlaceholdersControl()
    {
        InitializeComponent();
        _fixedColumns = SheetsGrid.Columns.Count;
        this.Loaded += PlaceholdersControl_Loaded;

        // The cell check (Support/SheetCellEditHandler.cs) is not in the build: without it an edit is
        // taken as typed.
        _sheetsRepository = ContainerHolder.SecondaryContainer.GetService<ISheetCellEditHandler<PlaceholderSheet>>(true);
    }

    private void dgSheets_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
    {
        if (ViewModel != null) ViewModel.IsEditing = true;
    }

    private void dgSheets_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        if (this._sheetsRepository != null)
        {
            EditValidationResult result =
                this._sheetsRepository.HandleCellEdit(this.SheetsGrid,
                    e, GetAvailableSheetNumbers);

            this.SheetsGrid.ApplyEditResult(this.dgSheets_CellEditEnding, result);
        }
        else if (e.Row.Item is PlaceholderSheet row)
            e.ApplyParameterEdit(ViewModel?.ColumnCollection, row.Parameters, (parameter, text) => parameter.SetValue(text, row));
        if (ViewModel != null) ViewModel.IsEditing = false;
    }

    private IEnumerable<ISheetModel> GetAvailableSheetNumbers()
    {
        // A null view model or sheet list gives an empty sequence, so the joined result is never
        // null.
        var placeholderSheets = ViewModel?.PlaceholderSheets?.Cast<ISheetModel>() ?? Array.Empty<ISheetModel>();
        var existingSheets = SheetsRepository.Sheets?.Cast<ISheetModel>() ?? Array.Empty<ISheetModel>();
        return placeholderSheets.Concat(existingSheets);
    }

    /// <summary>
    /// The parameter columns the view model builds follow the grid's own columns; the view model is
    /// subscribed to on the first load.
    /// </summary>
    private void PlaceholdersControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (_viewModel == null && ViewModel != null)
            ViewModel.PropertyChanged += (_, args) =>
            {
                if (args.PropertyName == nameof(PlaceholdersViewModel2.ColumnCollection))
                    SheetsGrid.ShowParameterColumns(_fixedColumns, ViewModel.ColumnCollection);
            };
        SheetsGrid.ShowParameterColumns(_fixedColumns, ViewModel?.ColumnCollection);
        Window.GetWindow(this).GetViewModel().InitializeViewModel();
        this.NotifyLoaded();
    }
}
