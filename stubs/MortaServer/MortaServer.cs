// Stand-in for the Morta web service (outside service that can't be had here): a small HTTP server
// on 127.0.0.1 that keeps tables in memory and answers the calls the add-in's Morta client makes:
// the signed-in user (the connection check), the tables list, a table created with its columns,
// and a table's rows added, listed or removed. Answers are wrapped in {"data": ...} as the
// service does; rows naming a column the table lacks are refused.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace MortaServer
{
    public sealed class MortaTable
    {
        public string PublicId { get; set; }
        public string Name { get; set; }
        public List<string> Columns { get; } = new List<string>();
        public List<Dictionary<string, string>> Rows { get; } = new List<Dictionary<string, string>>();
    }

    public sealed class MortaStandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, MortaTable> _tables = new ConcurrentDictionary<string, MortaTable>();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private int _nextId;

        public MortaStandInServer()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            BaseAddress = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseAddress);
        }

        public string BaseAddress { get; }

        public IReadOnlyCollection<MortaTable> Tables => _tables.Values.OrderBy(t => t.PublicId).ToList();

        public MortaStandInServer Start()
        {
            _listener.Start();
            Task.Run(Loop);
            return this;
        }

        public MortaTable AddTable(string name, params string[] columns)
        {
            var table = new MortaTable { PublicId = "t" + Interlocked.Increment(ref _nextId).ToString("D4"), Name = name };
            table.Columns.AddRange(columns);
            _tables[table.PublicId] = table;
            return table;
        }

        public void Dispose()
        {
            _stop.Cancel();
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        private async Task Loop()
        {
            while (!_stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = request.Url.AbsolutePath.TrimEnd('/');
                Match m;
                if (path == "/v1/user" && request.HttpMethod == "GET")
                    Write(response, 200, new JsonObject { ["name"] = "Stand-in user" });
                else if (path == "/v1/table" && request.HttpMethod == "GET")
                    Write(response, 200, new JsonArray(Tables.Select(ToJson).ToArray<JsonNode>()));
                else if (path == "/v1/table" && request.HttpMethod == "POST")
                {
                    var body = Read(request);
                    var columns = body["columns"]?.AsArray().Select(c => (string)c["name"]).ToArray() ?? Array.Empty<string>();
                    Write(response, 200, ToJson(AddTable((string)body["name"] ?? throw new ArgumentException("A table needs a name."), columns)));
                }
                else if ((m = Regex.Match(path, "^/v1/table/([^/]+)/row$")).Success)
                {
                    var table = _tables.TryGetValue(m.Groups[1].Value, out var t) ? t : throw new KeyNotFoundException("Table not found: " + m.Groups[1].Value);
                    switch (request.HttpMethod)
                    {
                        case "GET":
                            Write(response, 200, new JsonArray(table.Rows.Select(RowJson).ToArray<JsonNode>()));
                            break;
                        case "DELETE":
                            var count = table.Rows.Count;
                            table.Rows.Clear();
                            Write(response, 200, new JsonObject { ["deleted"] = count });
                            break;
                        case "POST":
                            var rows = Read(request)["rows"]?.AsArray() ?? new JsonArray();
                            var added = rows.Select(r => r["rowData"].AsObject().ToDictionary(p => p.Key, p => (string)p.Value)).ToList();
                            var unknown = added.SelectMany(r => r.Keys).FirstOrDefault(k => !table.Columns.Contains(k));
                            if (unknown != null) throw new ArgumentException("Unknown column: " + unknown);
                            table.Rows.AddRange(added);
                            Write(response, 200, new JsonArray(added.Select(RowJson).ToArray<JsonNode>()));
                            break;
                        default:
                            WriteError(response, 405, "Method not allowed");
                            break;
                    }
                }
                else
                    WriteError(response, 404, "Not found: " + request.HttpMethod + " " + path);
            }
            catch (KeyNotFoundException ex)
            {
                WriteError(response, 404, ex.Message);
            }
            catch (Exception ex)
            {
                WriteError(response, 400, ex.Message);
            }
        }

        private static JsonNode ToJson(MortaTable table) => new JsonObject
        {
            ["publicId"] = table.PublicId,
            ["name"] = table.Name,
            ["columns"] = new JsonArray(table.Columns.Select(c => (JsonNode)new JsonObject { ["name"] = c }).ToArray()),
        };

        private static JsonNode RowJson(Dictionary<string, string> row) =>
            new JsonObject { ["rowData"] = new JsonObject(row.Select(p => new KeyValuePair<string, JsonNode>(p.Key, p.Value))) };

        private static JsonNode Read(HttpListenerRequest request)
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            return JsonNode.Parse(reader.ReadToEnd()) ?? new JsonObject();
        }

        private static void Write(HttpListenerResponse response, int status, JsonNode data)
        {
            var bytes = Encoding.UTF8.GetBytes(new JsonObject { ["data"] = data }.ToJsonString());
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void WriteError(HttpListenerResponse response, int status, string message)
        {
            var bytes = Encoding.UTF8.GetBytes(new JsonObject { ["error"] = message }.ToJsonString());
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
