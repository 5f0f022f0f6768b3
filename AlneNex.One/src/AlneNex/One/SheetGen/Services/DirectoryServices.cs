/*
 * The folders of the profiles service: the working directory holds SG_Settings.xml (the folder of
 * the sheet manager's settings file), the base path is where new profiles are saved, the working
 * directory until another folder is chosen.
 */
using System.IO;
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen.Services;

internal class DirectoryServices
{
    private string _basePath;

    public static DirectoryServices Instance { get; } = new();

    public string WorkingDirectory => Path.GetDirectoryName(SettingsStorage.Current.FilePath);

    public string BasePath
    {
        get => string.IsNullOrEmpty(_basePath) ? WorkingDirectory : _basePath;
        set => _basePath = value;
    }
}
