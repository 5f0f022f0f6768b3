// Stand-in for the Drive v3 web service (outside service that can't be had here): a small HTTP
// server on 127.0.0.1 that keeps files in memory and answers the calls the add-in's Drive client
// makes: files list (with the q clauses it uses), get, create (metadata only, and resumable or
// multipart upload), update by upload, download (alt=media) and export. Any bearer token is taken
// as signed in, as the sign-in itself is a stand-in.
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

namespace DriveServer
{
    public sealed class DriveFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MimeType { get; set; }
        public List<string> Parents { get; set; } = new List<string>();
        public DateTime ModifiedTime { get; set; }
        public bool Trashed { get; set; }
        public byte[] Content { get; set; } = Array.Empty<byte>();
    }

    public sealed class DriveStandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, DriveFile> _files = new ConcurrentDictionary<string, DriveFile>();
        private readonly ConcurrentDictionary<string, (DriveFile File, MemoryStream Data, string TargetId)> _sessions =
            new ConcurrentDictionary<string, (DriveFile, MemoryStream, string)>();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private int _nextId;

        public DriveStandInServer(int port = 0)
        {
            Port = port == 0 ? FreePort() : port;
            BaseAddress = $"http://127.0.0.1:{Port}/";
            _listener.Prefixes.Add(BaseAddress);
        }

        public int Port { get; }

        /// <summary>Root address; the Drive client's base address is BaseAddress + "drive/v3/".</summary>
        public string BaseAddress { get; }

        public string DriveBaseUri => BaseAddress + "drive/v3/";

        public IReadOnlyCollection<DriveFile> Files => _files.Values.ToList();

        public DriveStandInServer Start()
        {
            _listener.Start();
            Task.Run(Loop);
            return this;
        }

        public DriveFile AddFolder(string name, string parentId = null)
        {
            var folder = NewFile(name, "application/vnd.google-apps.folder", parentId);
            _files[folder.Id] = folder;
            return folder;
        }

        public void Dispose()
        {
            _stop.Cancel();
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private DriveFile NewFile(string name, string mimeType, string parentId)
        {
            var file = new DriveFile
            {
                Id = "f" + Interlocked.Increment(ref _nextId).ToString("D6"),
                Name = name,
                MimeType = mimeType ?? "application/octet-stream",
                ModifiedTime = DateTime.UtcNow
            };
            if (parentId != null) file.Parents.Add(parentId);
            return file;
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
                if (string.IsNullOrEmpty(request.Headers["Authorization"]))
                {
                    WriteError(response, 401, "Login Required");
                    return;
                }

                var path = request.Url.AbsolutePath.TrimEnd('/');
                var query = request.QueryString;
                Match m;
                if (path == "/drive/v3/files" && request.HttpMethod == "GET")
                    WriteJson(response, 200, List(query["q"]));
                else if (path == "/drive/v3/files" && request.HttpMethod == "POST")
                    WriteJson(response, 200, ToJson(Create(ReadJson(request), null)));
                else if (path == "/upload/drive/v3/files" && request.HttpMethod == "POST")
                    StartUpload(request, response, null);
                else if ((m = Regex.Match(path, "^/upload/drive/v3/files/([^/]+)$")).Success && (request.HttpMethod == "PATCH" || request.HttpMethod == "PUT") && query["upload_id"] == null)
                    StartUpload(request, response, m.Groups[1].Value);
                else if (path.StartsWith("/upload/drive/v3/files") && query["upload_id"] != null && request.HttpMethod == "PUT")
                    ContinueUpload(request, response, query["upload_id"]);
                else if ((m = Regex.Match(path, "^/drive/v3/files/([^/]+)/export$")).Success)
                    WriteBytes(response, Find(m.Groups[1].Value).Content);
                else if ((m = Regex.Match(path, "^/drive/v3/files/([^/]+)$")).Success && request.HttpMethod == "GET")
                {
                    var file = Find(m.Groups[1].Value);
                    if (query["alt"] == "media") WriteBytes(response, file.Content);
                    else WriteJson(response, 200, ToJson(file));
                }
                else if ((m = Regex.Match(path, "^/drive/v3/files/([^/]+)$")).Success && request.HttpMethod == "DELETE")
                {
                    _files.TryRemove(m.Groups[1].Value, out _);
                    response.StatusCode = 204;
                    response.Close();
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

        private DriveFile Find(string id) =>
            _files.TryGetValue(id, out var file) ? file : throw new KeyNotFoundException("File not found: " + id);

        private JsonObject List(string q)
        {
            IEnumerable<DriveFile> files = _files.Values.OrderBy(f => f.Id);
            if (!string.IsNullOrWhiteSpace(q))
            {
                foreach (var clause in Regex.Split(q, @"\s+and\s+", RegexOptions.IgnoreCase))
                {
                    var c = clause.Trim().Trim('(', ')').Trim();
                    Match m;
                    if ((m = Regex.Match(c, @"^'([^']*)'\s+in\s+parents$")).Success)
                    {
                        var parent = m.Groups[1].Value;
                        files = files.Where(f => f.Parents.Contains(parent));
                    }
                    else if ((m = Regex.Match(c, @"^mimeType\s*(!?=)\s*'([^']*)'$")).Success)
                    {
                        var equal = m.Groups[1].Value == "=";
                        var mime = m.Groups[2].Value;
                        files = files.Where(f => (f.MimeType == mime) == equal);
                    }
                    else if ((m = Regex.Match(c, @"^name\s*=\s*'([^']*)'$")).Success)
                    {
                        var name = m.Groups[1].Value;
                        files = files.Where(f => f.Name == name);
                    }
                    else if ((m = Regex.Match(c, @"^trashed\s*=\s*(true|false)$")).Success)
                    {
                        var trashed = m.Groups[1].Value == "true";
                        files = files.Where(f => f.Trashed == trashed);
                    }
                    else if (c == "sharedWithMe" || c == "sharedWithMe = true")
                    {
                        // Everything this stand-in holds counts as shared with the signed-in user.
                    }
                    else
                        throw new ArgumentException("Unsupported query: " + c);
                }
            }

            var array = new JsonArray();
            foreach (var f in files) array.Add(ToJson(f));
            return new JsonObject { ["kind"] = "drive#fileList", ["files"] = array };
        }

        private DriveFile Create(JsonObject metadata, byte[] content)
        {
            var parents = metadata?["parents"] as JsonArray;
            var file = NewFile((string)metadata?["name"] ?? "Untitled", (string)metadata?["mimeType"],
                parents?.FirstOrDefault()?.GetValue<string>());
            if (content != null) file.Content = content;
            _files[file.Id] = file;
            return file;
        }

        private void StartUpload(HttpListenerRequest request, HttpListenerResponse response, string targetId)
        {
            var uploadType = request.QueryString["uploadType"];
            if (uploadType == "multipart")
            {
                var (metadata, content) = ReadMultipart(request);
                var file = targetId == null ? Create(metadata, content) : Update(targetId, metadata, content);
                WriteJson(response, 200, ToJson(file));
                return;
            }

            if (uploadType != "resumable")
            {
                var content = ReadBytes(request);
                var file = targetId == null ? Create(new JsonObject { ["mimeType"] = request.ContentType }, content) : Update(targetId, null, content);
                WriteJson(response, 200, ToJson(file));
                return;
            }

            var meta = ReadJson(request) ?? new JsonObject();
            if (meta["mimeType"] == null && request.Headers["X-Upload-Content-Type"] != null)
                meta["mimeType"] = request.Headers["X-Upload-Content-Type"];
            var sessionId = Guid.NewGuid().ToString("N");
            var pending = new DriveFile { Name = (string)meta["name"], MimeType = (string)meta["mimeType"] };
            if (meta["parents"] is JsonArray ps) pending.Parents.AddRange(ps.Select(p => p.GetValue<string>()));
            _sessions[sessionId] = (pending, new MemoryStream(), targetId);
            var location = BaseAddress.TrimEnd('/') + request.Url.AbsolutePath + "?uploadType=resumable&upload_id=" + sessionId;
            response.AddHeader("Location", location);
            response.StatusCode = 200;
            response.Close();
        }

        private void ContinueUpload(HttpListenerRequest request, HttpListenerResponse response, string sessionId)
        {
            if (!_sessions.TryGetValue(sessionId, out var session))
            {
                WriteError(response, 404, "No upload session " + sessionId);
                return;
            }

            var chunk = ReadBytes(request);
            session.Data.Write(chunk, 0, chunk.Length);
            // Content-Range: "bytes a-b/total", "bytes a-b/*" or "bytes */total".
            var range = request.Headers["Content-Range"] ?? "";
            var m = Regex.Match(range, @"bytes\s+(?:\d+-\d+|\*)/(\d+|\*)");
            var total = m.Success && m.Groups[1].Value != "*" ? long.Parse(m.Groups[1].Value) : -1;
            if (total < 0 || session.Data.Length < total)
            {
                if (session.Data.Length > 0) response.AddHeader("Range", "bytes=0-" + (session.Data.Length - 1));
                response.StatusCode = 308;
                response.Close();
                return;
            }

            _sessions.TryRemove(sessionId, out _);
            var content = session.Data.ToArray();
            DriveFile file;
            if (session.TargetId != null)
                file = Update(session.TargetId, null, content);
            else
            {
                file = session.File;
                file.Id = NewFile(null, null, null).Id;
                file.MimeType ??= request.ContentType ?? "application/octet-stream";
                file.Name ??= "Untitled";
                file.ModifiedTime = DateTime.UtcNow;
                file.Content = content;
                _files[file.Id] = file;
            }
            WriteJson(response, 200, ToJson(file));
        }

        private DriveFile Update(string id, JsonObject metadata, byte[] content)
        {
            var file = Find(id);
            if (metadata?["name"] != null) file.Name = (string)metadata["name"];
            if (content != null) file.Content = content;
            file.ModifiedTime = DateTime.UtcNow;
            return file;
        }

        private static (JsonObject, byte[]) ReadMultipart(HttpListenerRequest request)
        {
            var boundary = Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
            var body = ReadBytes(request);
            var text = Encoding.Latin1.GetString(body);
            var parts = text.Split("--" + boundary).Where(p => p.Contains("\r\n\r\n")).ToList();
            JsonObject metadata = null;
            byte[] content = null;
            foreach (var part in parts)
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                var headers = part.Substring(0, split);
                var data = part.Substring(split + 4);
                if (data.EndsWith("\r\n")) data = data.Substring(0, data.Length - 2);
                if (metadata == null && headers.Contains("application/json"))
                    metadata = JsonNode.Parse(data) as JsonObject;
                else
                    content = Encoding.Latin1.GetBytes(data);
            }
            return (metadata, content);
        }

        private static byte[] ReadBytes(HttpListenerRequest request)
        {
            using var memory = new MemoryStream();
            // The client may compress request bodies.
            if (string.Equals(request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
            {
                using var gzip = new System.IO.Compression.GZipStream(request.InputStream, System.IO.Compression.CompressionMode.Decompress);
                gzip.CopyTo(memory);
            }
            else
                request.InputStream.CopyTo(memory);
            return memory.ToArray();
        }

        private static JsonObject ReadJson(HttpListenerRequest request)
        {
            var bytes = ReadBytes(request);
            if (bytes.Length == 0) return null;
            return JsonNode.Parse(bytes) as JsonObject;
        }

        private static JsonObject ToJson(DriveFile f)
        {
            var parents = new JsonArray();
            foreach (var p in f.Parents) parents.Add(p);
            return new JsonObject
            {
                ["kind"] = "drive#file",
                ["id"] = f.Id,
                ["name"] = f.Name,
                ["mimeType"] = f.MimeType,
                ["parents"] = parents,
                ["modifiedTime"] = f.ModifiedTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["size"] = f.Content.Length.ToString(),
                ["shared"] = true,
                ["trashed"] = f.Trashed
            };
        }

        private static void WriteJson(HttpListenerResponse response, int status, JsonNode json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToJsonString());
            response.StatusCode = status;
            response.ContentType = "application/json; charset=UTF-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void WriteBytes(HttpListenerResponse response, byte[] bytes)
        {
            response.StatusCode = 200;
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void WriteError(HttpListenerResponse response, int status, string message)
        {
            var error = new JsonObject
            {
                ["error"] = new JsonObject { ["code"] = status, ["message"] = message }
            };
            WriteJson(response, status, error);
        }
    }
}
