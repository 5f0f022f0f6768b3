/*
 * Drive calls of the Drive selection dialog: list the items shared with the user, upload a local
 * file into a folder (or over an existing file), and download a file to a local path. The client
 * is the served Drive v3 library; ServiceBaseUri (setting ALNENEX_DRIVE_BASEURI) points it at
 * another server than Google's, such as the stand-in server on this machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AlneNex.One.Commons.Googledirve;
using AlneNex.One.Commons.Models;
using Google.Apis.Drive.v3;
using Google.Apis.Services;
using Support;
using DriveFile = Google.Apis.Drive.v3.Data.File;

namespace AlneNex.One.Commons.Services.GoogleDrive
{
    public static class GoogleDriveManager
    {
        public const string FolderMimeType = "application/vnd.google-apps.folder";
        public const string GoogleSheetMimeType = "application/vnd.google-apps.spreadsheet";
        public const string MacroEnabledMimeType = "application/vnd.ms-excel.sheet.macroenabled.12";
        public const string WorkbookMimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        private const string FileFields = "id, name, mimeType, parents, modifiedTime, shared";
        private static readonly Dictionary<string, GoogleDriveAuthentication> Sessions = new Dictionary<string, GoogleDriveAuthentication>();

        /// <summary>
        /// Base address of the Drive v3 service; null means Google's own.
        /// </summary>
        public static string ServiceBaseUri { get; set; } = Environment.GetEnvironmentVariable("ALNENEX_DRIVE_BASEURI");

        public static GoogleDriveAuthentication GetSession(PluginInfo info, bool showMacroEnableExcel = true)
        {
            var key = info?.GetPluginName() ?? string.Empty;
            if (!Sessions.TryGetValue(key, out var session))
            {
                session = new GoogleDriveAuthentication(info, showMacroEnableExcel);
                Sessions[key] = session;
            }
            return session;
        }

        public static DriveService CreateService(PluginInfo info)
        {
            var session = GetSession(info);
            var initializer = new BaseClientService.Initializer
            {
                HttpClientInitializer = GDriveAPI.GetCredentials(session, CancellationToken.None),
                ApplicationName = info?.GetPluginName() ?? "AlneNexOne"
            };
            if (!string.IsNullOrEmpty(ServiceBaseUri))
                initializer.BaseUri = ServiceBaseUri;
            return new DriveService(initializer);
        }

        /// <summary>
        /// Every folder and file shared with the user, not in the bin; macro-enabled workbooks are
        /// left out when excludeMacroEnabled is set.
        /// </summary>
        public static List<DriveFiles> GetSharedFiles(PluginInfo info, bool excludeMacroEnabled)
        {
            return ListSharedFiles(info, excludeMacroEnabled).Select(ToDriveFiles).ToList();
        }

        /// <summary>
        /// Uploads the file into the target folder under its own name, or over the target file
        /// when the target is a file.
        /// </summary>
        public static DriveFiles UploadFile(PluginInfo info, string filePath, DriveFiles target, string mimeType)
        {
            var uploaded = Upload(info, filePath, target?.Id, target == null || target.IsFolder, mimeType);
            return uploaded == null ? null : ToDriveFiles(uploaded);
        }

        public static string DownloadGoogleFileAsPath(PluginInfo info, DriveFiles file)
        {
            return Download(info, file.Id, file.FileName, file.MimeType);
        }

        public static List<DriveFile> ListSharedFiles(PluginInfo info, bool excludeMacroEnabled)
        {
            using var service = CreateService(info);
            var result = new List<DriveFile>();
            string pageToken = null;
            do
            {
                var request = service.Files.List();
                request.Q = "trashed = false";
                request.Fields = $"nextPageToken, files({FileFields})";
                request.PageToken = pageToken;
                var page = request.Execute();
                result.AddRange(page.Files);
                pageToken = page.NextPageToken;
            } while (!string.IsNullOrEmpty(pageToken));

            if (excludeMacroEnabled)
                result.RemoveAll(f => f.MimeType == MacroEnabledMimeType);
            return result;
        }

        /// <summary>
        /// Uploads into the folder targetId (or the root when null) under the file's own name, or
        /// over the file targetId when it is not a folder. A Google Sheets mime type asks the
        /// service to convert the workbook.
        /// </summary>
        public static DriveFile Upload(PluginInfo info, string filePath, string targetId, bool targetIsFolder, string mimeType)
        {
            using var service = CreateService(info);
            using var stream = File.OpenRead(filePath);
            var contentType = mimeType == GoogleSheetMimeType ? WorkbookMimeType : mimeType;

            Google.Apis.Upload.IUploadProgress progress;
            DriveFile uploaded;
            if (targetIsFolder)
            {
                var metadata = new DriveFile
                {
                    Name = Path.GetFileName(filePath),
                    MimeType = mimeType,
                    Parents = targetId == null ? null : new List<string> { targetId }
                };
                var create = service.Files.Create(metadata, stream, contentType);
                create.Fields = FileFields;
                progress = create.Upload();
                uploaded = create.ResponseBody;
            }
            else
            {
                var update = service.Files.Update(new DriveFile(), targetId, stream, contentType);
                update.Fields = FileFields;
                progress = update.Upload();
                uploaded = update.ResponseBody;
            }

            if (progress.Exception != null) throw progress.Exception;
            return uploaded;
        }

        /// <summary>
        /// Downloads the file into the temp folder and returns its path; a Google Sheet is exported
        /// as an xlsx workbook.
        /// </summary>
        public static string Download(PluginInfo info, string fileId, string fileName, string mimeType)
        {
            using var service = CreateService(info);
            var extension = mimeType == MacroEnabledMimeType ? ".xlsm" : ".xlsx";
            var path = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(fileName) + extension);
            using var output = File.Create(path);
            if (mimeType == GoogleSheetMimeType)
                service.Files.Export(fileId, WorkbookMimeType).Download(output);
            else
                service.Files.Get(fileId).Download(output);
            return path;
        }

        private static DriveFiles ToDriveFiles(DriveFile file)
        {
            return new DriveFiles
            {
                Id = file.Id,
                FileName = file.Name,
                MimeType = file.MimeType,
                IsFolder = file.MimeType == FolderMimeType,
                FolderId = file.Parents?.FirstOrDefault(),
                LastModified = file.ModifiedTimeDateTimeOffset?.UtcDateTime,
                Shared = file.Shared ?? false
            };
        }
    }
}
