/*
 * Represents one drive entry, file or folder, as a tree node with nested Children. Its methods map
 * between MIME type strings, the FileTypes enum and file extensions.
 */
using AlneNex.One.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Annotations;

namespace AlneNex.One.Commons.Models;

/// <summary>
/// This class used to render list of google drive folders
/// </summary>
public class DriveFiles : ModelBase
{
    public DriveFiles()
    {
        // Children starts empty rather than null, so code walking the tree gets an empty list for
        // leaf entries.
        Children = new List<DriveFiles>();
    }

    private bool _isExpanded;
    private Visibility _visibility;

    public string FileName { get; set; }

    public string Id { get; set; }

    public bool IsFolder { get; set; }

    public string FolderId { get; set; }

    public string MimeType { get; set; }

    public string Thumbnail { get; set; }

    public DateTime? LastModified { get; set; }

    public bool Shared { get; set; }

    public List<DriveFiles> Children { get; set; }

    public bool IsExpanded
    {
        get { return _isExpanded; }
        // Unlike the view model setters, this raises PropertyChanged on every assignment, even
        // when the value is unchanged.
        set
        {
            _isExpanded = value;
            base.OnPropertyChanged("IsExpanded");
        }
    }

    public Visibility Visibility
    {
        get => _visibility;
        // Defaults to Visible, the enum's zero value; LastItemConverter treats later Collapsed
        // siblings as absent.
        set
        {
            _visibility = value;
            base.OnPropertyChanged("Visibility");
        }
    }

    #region METHODS
    public FileTypes GetFileType()
    {
        // The comparison is exact and case-sensitive; any other MIME type, including null, falls
        // back to xlsx.
        if (MimeType == "application/vnd.google-apps.spreadsheet") return FileTypes.gsheet;
        if (MimeType == "application/vnd.ms-excel.sheet.macroenabled.12") return FileTypes.xlsm;

        // Default to xlsx
        return FileTypes.xlsx;
    }

    /// <summary>
    /// Anything other than xlsm, including gsheet, yields ".xlsx".
    /// </summary>
    internal static string GetFileExtension(FileTypes f) => f == FileTypes.xlsm ? ".xlsm" : ".xlsx";

    internal static String GetMimeType(FileTypes f)
    {
        if (f == FileTypes.gsheet) return "application/vnd.google-apps.spreadsheet";

        return f == FileTypes.xlsm ? "application/vnd.ms-excel.sheet.macroenabled.12" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
    }
    #endregion
}
