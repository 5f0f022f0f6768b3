/*
 * Builds the grid columns of the sheet parameters: a text column per typed parameter, and for
 * list parameters a column whose cell chooses among the values the window's resource of the given
 * key holds. Cells bind to the row's parameter at the column's position.
 */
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
        factory.SetValue(ItemsControl.ItemsSourceProperty, window?.TryFindResource(itemsSourceKey));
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
            Binding = TextBinding(index, useValueChange)
        };
    }

    /// <summary>
    /// Points a reused text column at the parameter's new position.
    /// </summary>
    public static void UpdateDataGridTextColumns(this DataGridColumn column, int index, Window window, bool useValueChange)
    {
        if (column is DataGridTextColumn textColumn)
            textColumn.Binding = TextBinding(index, useValueChange);
    }

    private static Binding TextBinding(int index, bool useValueChange) => new($"{ValuePath(index)}.StringValue")
    {
        Mode = BindingMode.TwoWay,
        UpdateSourceTrigger = useValueChange ? UpdateSourceTrigger.PropertyChanged : UpdateSourceTrigger.LostFocus
    };
}
