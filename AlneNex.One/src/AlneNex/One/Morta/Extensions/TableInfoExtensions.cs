/*
 * A table's rows as Morta takes them: each row a map from column name to its text.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Morta.Model.CustomTable;

namespace AlneNex.One.Morta.Extensions
{
    public static class TableInfoExtensions
    {
        public static List<Dictionary<string, string>> ToRowData(this TableInfo table) =>
            table.Rows.Select(row => table.ParameterModels.Select((column, i) => (column.Name, Value: i < row.Count ? row[i] : string.Empty))
                    .GroupBy(cell => cell.Name).ToDictionary(g => g.Key, g => g.First().Value))
                .ToList();
    }
}
