/*
 * The Morta web service client (RestSharp): checks the connection, lists the tables, creates a
 * table with its columns, empties a table and adds rows to it. Each call goes to the address of
 * the session's Login; a failed call throws with the service's message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using AlneNex.One.Morta.Extensions;
using AlneNex.One.Morta.Model;
using AlneNex.One.Morta.Model.CustomTable;

namespace AlneNex.One.Morta.Models
{
    public class MortaUtil
    {
        public MortaUtil(Login login)
        {
            Login = login;
        }

        public Login Login { get; }

        public async Task<bool> ConnectAsync()
        {
            var response = await NewClient().ExecuteAsync(new RestRequest("v1/user"));
            Login.IsConnected = response.IsSuccessful;
            return Login.IsConnected;
        }

        public async Task<List<TableInfo>> GetTablesAsync()
        {
            var tables = await Send<List<TableData>>(new RestRequest("v1/table"));
            return tables.Select(t => new TableInfo { Id = t.PublicId, Name = t.Name }).ToList();
        }

        public async Task<TableInfo> CreateTableAsync(TableInfo table)
        {
            var request = new RestRequest("v1/table", Method.Post)
                .AddJsonBody(new { name = table.Name, columns = table.ParameterModels.Select(c => new { name = c.Name, kind = c.Kind }) });
            table.Id = (await Send<TableData>(request)).PublicId;
            return table;
        }

        public Task DeleteRowsAsync(string tableId) => Send<object>(new RestRequest($"v1/table/{tableId}/row", Method.Delete));

        public async Task<int> InsertRowsAsync(string tableId, TableInfo table)
        {
            var request = new RestRequest($"v1/table/{tableId}/row", Method.Post)
                .AddJsonBody(new { rows = table.ToRowData().Select(r => new { rowData = r }) });
            return (await Send<List<object>>(request)).Count;
        }

        private RestClient NewClient() => new RestClient(new RestClientOptions(Login.Address));

        private async Task<T> Send<T>(RestRequest request)
        {
            var response = await NewClient().ExecuteAsync<Envelope<T>>(request);
            if (!response.IsSuccessful || response.Data == null)
                throw new InvalidOperationException(response.ErrorMessage ?? response.Content ?? response.StatusCode.ToString());
            return response.Data.Data;
        }

        internal sealed class Envelope<T>
        {
            public T Data { get; set; }
        }

        internal sealed class TableData
        {
            public string PublicId { get; set; }

            public string Name { get; set; }
        }
    }
}
