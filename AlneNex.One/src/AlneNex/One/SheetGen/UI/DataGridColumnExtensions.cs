/*
 * Builds the grid columns of the sheet parameters: a text column per typed parameter, and for
 * list parameters a column whose cell chooses among the values ParameterValuesCacheService holds
 * for the parameter's kind. Cells bind to the row's parameter at the column's position. A text cell doesn't write
 * the typed text itself: the grid's edit ending hands it to the row's parameter, which marks the
 * row changed. The grids show the columns after their own fixed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace AlneNex.One.SheetGen;

internal static class DataGridColumnExtensions
{
    private static string ValuePath(int index) => $"Parameters[{index}].Value";

    public static (DataGridTemplateColumn Column, FrameworkElementFactory Control) CreateNewDataGridTemplateColumn(
        int index, SelectionParameter parameter, string itemsSourceKey, Window window, bool useValueChange)
    {
        var factory = new FrameworkElementFactory(typeof(ComboBox));
        factory.SetValue(ItemsControl.ItemsSourceProperty, ParameterValuesCacheService.GetCachedValues(ParameterTypeHelper.ParametersType(parameter)));
        factory.SetValue(ItemsControl.DisplayMemberPathProperty, nameof(ParameterStringValue.DisplayValue));
        factory.SetBinding(Selector.SelectedItemProperty, new Binding(ValuePath(index))
        {
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = useValueChange ? UpdateSourceTrigger.PropertyChanged : UpdateSourceTrigger.LostFocus
        });
        var column = new DataGridTemplateColumn
        {
            Header = parameter.Name,
            CellTemplate = new DataTemplate { VisualTree = factory }
        };
        return (column, factory);
    }

    public static DataGridColumn CreateNewDataGridTextColumn(int index, SelectionParameter parameter, Window window, bool useValueChange)
    {
        return new DataGridTextColumn
        {
            Header = parameter.Name,
            IsReadOnly = parameter.ReadOnly,
            Binding = TextBinding(index)
        };
    }

    /// <summary>
    /// Points a reused text column at the parameter's new position.
    /// </summary>
    public static void UpdateDataGridTextColumns(this DataGridColumn column, int index, Window window, bool useValueChange)
    {
        if (column is DataGridTextColumn textColumn)
            textColumn.Binding = TextBinding(index);
    }

    private static Binding TextBinding(int index) => new($"{ValuePath(index)}.StringValue")
    {
        Mode = BindingMode.TwoWay,
        UpdateSourceTrigger = UpdateSourceTrigger.Explicit
    };

    /// <summary>
    /// Hands the text of a committed edit of a parameter text column to the row's parameter at the
    /// column's position among the parameter columns; the cell then shows the value it took, so the
    /// grid's own commit leaves that value as it is.
    /// </summary>
    public static void ApplyParameterEdit(this DataGridCellEditEndingEventArgs e, IList<DataGridColumn> columns,
        IList<ParameterModel> parameters, Action<ParameterModel, string> setValue)
    {
        int index = columns?.IndexOf(e.Column) ?? -1;
        if (e.EditAction != DataGridEditAction.Commit || e.EditingElement is not TextBox box || index < 0 || index >= parameters.Count)
            return;
        setValue(parameters[index], box.Text);
        box.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
    }

    /// <summary>
    /// Puts the parameter columns after the grid's fixed columns, in place of those shown before.
    /// </summary>
    public static void ShowParameterColumns(this DataGrid grid, int fixedColumns, IEnumerable<DataGridColumn> columns)
    {
        while (grid.Columns.Count > fixedColumns)
            grid.Columns.RemoveAt(fixedColumns);
        foreach (var column in columns ?? Enumerable.Empty<DataGridColumn>())
            grid.Columns.Add(column);
    }
}
