/*
 * Supplies table data for upload, either as one table or as a list of tables.
 */
using System.Collections.Generic;
using AlneNex.One.Morta.Model.CustomTable;

namespace AlneNex.One.Morta.Interfaces
{
    public interface IDataFactory
    {
        TableInfo GetTable();

        List<TableInfo> GetTables();

        List<TableColumn> GetParameterModels();
    }
}
