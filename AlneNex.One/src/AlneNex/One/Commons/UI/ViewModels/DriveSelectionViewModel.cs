/*
 * Holds the choices of a dialog for picking a cloud spreadsheet target: upload mode, single-file
 * mode, file name, file format and folder validity. The main constructor builds the format list
 * and an authentication object from the same PluginInfo. Each bindable setter raises a change
 * notification only when the value actually differs, so assigning the same value again does not
 * refresh bindings.
 */
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using Support;
using System.Collections.Generic;

namespace AlneNex.One.Commons.UI.ViewModels;

public class DriveSelectionViewModel : ViewModelBase
{
    private bool _upload;
    private bool _uploadSingleFile;
    private string _fileName;
    private bool _isValidSelectedFolder = true;
    /// <summary>
    /// Starts as xlsx, which is also the first entry the main constructor puts in DriveFileTypes.
    /// </summary>
    private FileTypes _selectedFileType = FileTypes.xlsx;
    private List<FileTypes> _driveFileTypes;
    private PluginInfo _instance;
    private GoogleDriveAuthentication _driveAuthentication;
    /// <summary>
    /// Leaves DriveFileTypes, PluginInfoInstance and DriveAuthentication null.
    /// </summary>
    public DriveSelectionViewModel() { }

    public DriveSelectionViewModel(bool upload, PluginInfo pluginInfo, bool showMacroEnableExcel)
    {
        Upload = upload;
        PluginInfoInstance = pluginInfo;
        DriveAuthentication = new GoogleDriveAuthentication(pluginInfo, showMacroEnableExcel);

        // The list order is xlsx, then xlsm only when macro-enabled files are allowed, then
        // gsheet; with showMacroEnableExcel false the list is xlsx, gsheet.
        DriveFileTypes = new List<FileTypes>();
        DriveFileTypes.Add(FileTypes.xlsx);

        if (showMacroEnableExcel) DriveFileTypes.Add(FileTypes.xlsm);

        DriveFileTypes.Add(FileTypes.gsheet);
    }



    public bool Upload
    {
        get => _upload;
        set
        {
            if (value != _upload)
            {
                _upload = value;
                OnPropertyChanged("Upload");
            }

        }
    }

    public bool UploadSingleFile
    {
        get => _uploadSingleFile;
        set
        {
            if (value != _uploadSingleFile)
            {
                _uploadSingleFile = value;
                OnPropertyChanged("UploadSingleFile");


            }

        }
    }

    public string FileName
    {
        get => _fileName;
        set
        {
            if (_fileName == value) return;

            _fileName = value;

            OnPropertyChanged("FileName");
        }
    }

    /// <summary>
    /// Replacing the list raises no change notification, so a bound control keeps showing the old
    /// list.
    /// </summary>
    public List<FileTypes> DriveFileTypes { get => _driveFileTypes; set => _driveFileTypes = value; }

    public FileTypes SelectedFileType
    {
        get { return _selectedFileType; }
        set
        {
            if (value != _selectedFileType)
            {
                _selectedFileType = value;
                OnPropertyChanged("SelectedFileType");
            }

        }
    }

    public bool IsValidSelectedFolder
    {
        get => _isValidSelectedFolder;
        set
        {
            if (value != _isValidSelectedFolder)
            {
                _isValidSelectedFolder = value;
                OnPropertyChanged("IsValidSelectedFolder");
            }

        }
    }

    public PluginInfo PluginInfoInstance { get => _instance; set => _instance = value; }
    internal GoogleDriveAuthentication DriveAuthentication { get => _driveAuthentication; set => _driveAuthentication = value; }
}
