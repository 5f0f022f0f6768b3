/*
 * Extends the export task arguments with a list of produced file paths and a flag, off by default,
 * for uploading them to a drive.
 */
using System.Collections.Generic;

namespace AlneNex.One.SheetLink.Models
{
    public class ExportFilesTaskArgs : ExportTaskArgs
    {
        public ExportFilesTaskArgs(List<string> filesPaths, bool uploadToDrive = false)
        {
            this.FilesPaths = filesPaths;
            this.UploadToDrive = uploadToDrive;
        }

        public List<string> FilesPaths { get; set; }

        public bool UploadToDrive { get; set; }
    }
}
