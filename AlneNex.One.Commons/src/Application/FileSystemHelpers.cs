/*
 * File-system helpers used by the loggers: creating a folder with retries, path and folder tests,
 * the per-user backup folder, and the source location of an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AlneNex.One.Commons.Core;

namespace Application
{
    public static class FileSystemHelpers
    {
        /// <summary>
        /// Creates the folder (and its parents); a failed attempt is retried up to
        /// <paramref name="retries"/> times, 100 ms apart, and the last failure is thrown.
        /// </summary>
        public static DirectoryInfo CreateDirectory(string path, int retries)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return Directory.CreateDirectory(path);
                }
                catch (IOException) when (attempt < retries)
                {
                    Thread.Sleep(100);
                }
                catch (UnauthorizedAccessException) when (attempt < retries)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public static bool IsDirectoryExists(this string path)
        {
            return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
        }

        public static string GetFileNameFromPathWithOutExtension(this string path)
        {
            return string.IsNullOrEmpty(path) ? string.Empty : Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// The backup folder of the add-in for the current user:
        /// LocalApplicationData\&lt;add-in folder&gt;\Backup.
        /// </summary>
        public static string BackupFolderPathFor(this object owner)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                AlneNexApplication.LocalAppDataFolderName, "Backup");
        }

        /// <summary>
        /// Where the exception was thrown: the first stack frame with its file and line when the
        /// symbols carry them, else the whole stack trace.
        /// </summary>
        public static string GetSourceFromException(this Exception exception)
        {
            var frame = new StackTrace(exception, true).GetFrame(0);
            if (frame?.GetFileName() != null)
            {
                return frame.GetMethod()?.Name + " in " + frame.GetFileName() + ":" + frame.GetFileLineNumber();
            }

            return exception.StackTrace ?? string.Empty;
        }
    }
}
