/*
 * Builds a grid's column list from the current columns and the selected parameters.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace AlneNex.One.SheetGen.Services;
public interface IDataGridColumnFactory
{
    IList<DataGridColumn> Build(IList<DataGridColumn> current, IList<SelectionParameter> selected);
}
