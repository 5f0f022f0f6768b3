/*
 * Builds the grid column list for the chosen parameters, one column per parameter in the chosen
 * order. Boolean, title block and sheet collection parameters always get newly created template
 * columns. Other parameters reuse a matching column from the current list where possible, after
 * updating it for its new position. A new text column is created when no match exists.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;

#endregion

namespace Support
{
    internal class DataGridColumnBuilder : IDataGridColumnFactory
    {
        /// <summary>
        /// The window is passed into every column created or updated.
        /// </summary>
        private readonly Window _window;

        public DataGridColumnBuilder(Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Builds the data grid columns.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <param name="selected">The selected.</param>
        /// <returns></returns>
        public IList<DataGridColumn> Build(IList<DataGridColumn> current, IList<SelectionParameter> selected)
        {
            var updated = new List<DataGridColumn>();
            var existing = current ?? new List<DataGridColumn>();

            // Existing columns are keyed by header text plus the type of the first child in the
            // template's visual tree. Non-template columns get a null type. Grouping and then
            // taking First means duplicate keys do not throw; the first column with that key wins.
            var existingColumns = existing.GroupBy(c =>
            {
                var dataTemplate = (c as DataGridTemplateColumn)?.CellTemplate;
                var frameworkElementFactory = dataTemplate?.VisualTree;
                Type type = frameworkElementFactory?.FirstChild?.Type;

                return (Header: c.Header.ToString(), Type: type);

            }).ToDictionary(g => g.Key, g => g.First());

            // The loop index i is each column's position, so the output follows the order of
            // selected rather than the order of current.
            for (int i = 0; i < selected.Count; i++)
            {
                var current_parameter = selected[i];

                // These three kinds are checked in this order, so a parameter flagged as both
                // boolean and title block gets a BooleanValues column.
                if (current_parameter.IsBoolean)
                {
                    var (binding, checkbox) = DataGridColumnExtensions.CreateNewDataGridTemplateColumn(i, current_parameter, "BooleanValues", _window, useValueChange: false);
                    updated.Add(binding);
                }
                else if (current_parameter.IsTitleBlockBuiltIn())
                {
                    var (binding, titleBlock) = DataGridColumnExtensions.CreateNewDataGridTemplateColumn(i, current_parameter, "TitleBlocks", _window, useValueChange: true);
                    updated.Add(binding);
                }
                else if (current_parameter.IsSheetCollection)
                {
                    var (binding, titleBlock) = DataGridColumnExtensions.CreateNewDataGridTemplateColumn(i, current_parameter, "SheetCollections", _window, useValueChange: true);
                    updated.Add(binding);
                }
                else
                {
                    // A column is reused only when its header equals the parameter name and it is
                    // a non-template column, which is keyed with a null type.
                    if (existingColumns.TryGetValue((current_parameter.Name, (Type)null), out DataGridColumn matchingColumn))
                    {
                        matchingColumn.UpdateDataGridTextColumns(i, _window, useValueChange: true);
                        updated.Add(matchingColumn);
                    }
                    else
                    {
                        var dataGridColumn = DataGridColumnExtensions.CreateNewDataGridTextColumn(i, current_parameter, _window, useValueChange: true);
                        updated.Add(dataGridColumn);
                    }
                }
            }
            // Current columns whose parameter is no longer selected are absent from the returned
            // list.
            return updated;
        }
    }
}
