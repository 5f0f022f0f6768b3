/*
 * Builds output paths for performance reports inside a "DiPerformanceTracker" folder under the
 * user's Documents folder, creating that folder on each call. A requested name is first made
 * usable as a file name, then, if that file already exists, numbered variants are tried until a
 * free path is found.
 */
using Support;

using System;
using System.IO;
using System.Linq;

namespace AlneNex.One.Commons
{
    public static class DiPerformanceHelper
    {
        private static string InitFolder()
        {
            var documentPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            var targetFolder = Path.Combine(documentPath, "DiPerformanceTracker");
            var di = Directory.CreateDirectory(targetFolder);

            return targetFolder;
        }

        /// <summary>
        /// Example: "Report.csv" gives "Report.csv", or "Report 01.csv" if that exists, then
        /// "Report 02.csv", and so on.
        /// </summary>
        public static string GetUniqueFilePath(string fileName)
        {
            var path = InitFolder();
            var safeFileName = sanitizeFileName(fileName);

            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(safeFileName);
            var fileExtension = Path.GetExtension(safeFileName);

            string unquieFilePath = Path.Combine(path, safeFileName);

            if (File.Exists(unquieFilePath) == false)
            {
                return unquieFilePath;
            }
            else
            {
                int i = 1;
                while (true)
                {
                    // "00" pads to two digits, so suffixes run 01, 02 and so on; 100 and above
                    // print in full.
                    string suffix = i++.ToString("00");

                    string nextFileName = fileNameWithoutExtension + " " + suffix + fileExtension;
                    string nextFilePath = Path.Combine(path, nextFileName);

                    if (File.Exists(nextFilePath) == false)
                    {
                        return nextFilePath;
                    }
                }
            }
        }

        /// <summary>
        /// Null or empty input becomes "Untitled". Characters illegal in file names become '_', and
        /// ".rvt" is removed wherever it appears (case-sensitive), so "X-Model.rvt.csv" becomes
        /// "X-Model.csv".
        /// </summary>
        private static string sanitizeFileName(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return "Untitled";
            }
            else
            {
                var invalidChars = Path.GetInvalidFileNameChars();
                string sanitizedFileName = new string(fileName.Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());

                sanitizedFileName = sanitizedFileName.Replace(".rvt", "");

                // Covers names left as just an extension or as nothing, such as ".rvt" (becomes
                // "Untitled") or ".csv" (becomes "Untitled.csv").
                if (String.IsNullOrEmpty(Path.GetFileNameWithoutExtension(sanitizedFileName)))
                {
                    sanitizedFileName = "Untitled" + Path.GetExtension(sanitizedFileName);
                }

                return sanitizedFileName;
            }
        }

    }
}
