/*
 * Hands the export series to the Morta upload windows as tables: one table per schedule or
 * category, named after it, with a column per parameter header and a row per element.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Morta.Interfaces;
using AlneNex.One.Morta.Model.CustomTable;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Core
{
    public class SeriesTableFactory : IDataFactory
    {
        private readonly List<ExportSeries> _series;

        public SeriesTableFactory(List<ExportSeries> series)
        {
            _series = series ?? new List<ExportSeries>();
        }

        public TableInfo GetTable() => GetTables().FirstOrDefault();

        public List<TableInfo> GetTables() => _series.Select(s => new TableInfo
        {
            Name = s.SheetName,
            ParameterModels = Columns(s),
            Rows = s.Values.Select(row => row.ToList()).ToList(),
        }).ToList();

        public List<TableColumn> GetParameterModels() => _series.Count == 0 ? new List<TableColumn>() : Columns(_series[0]);

        private static List<TableColumn> Columns(ExportSeries series) =>
            series.Parameters.Select(p => new TableColumn { Name = p.HeaderName }).ToList();
    }
}
