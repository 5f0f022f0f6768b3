/*
 * The sheet manager's saved settings (SG_Settings.xml): the custom profiles of both sides, the last
 * used folders and the export folder, and the sheet side's creation settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using AlneNex.One.SheetGen.Data;

namespace AlneNex.One.SheetGen.Models;

[Serializable]
public class Settings
{
    public List<ProfileMap> Profiles { get; set; } = new();

    public List<ProfileMap> VMProfiles { get; set; } = new();

    public string LastUsedPath { get; set; } = string.Empty;

    /// <summary>
    /// The folder profiles were last kept in: the profiles service reads it under this name.
    /// </summary>
    [XmlIgnore]
    public string LastUsedProfile { get => LastUsedPath; set => LastUsedPath = value; }

    /// <summary>
    /// The folder exports go to and imports start in; null until an export chose one.
    /// </summary>
    public string ExportLocation { get; set; }

    /// <summary>
    /// What sheets are created with: the sheet side's profile.
    /// </summary>
    public SGProfile SheetSettings { get; set; } = new();

    /// <summary>
    /// The width of the main window's side panel.
    /// </summary>
    public double PanelWidth { get; set; }

    public List<ProfileMap> GetProfileMaps() => Profiles ?? new List<ProfileMap>();

    public List<ProfileMap> GetVMProfileMaps() => VMProfiles ?? new List<ProfileMap>();

    /// <summary>
    /// The settings saved at the storage's path, or new ones when none are saved or the file
    /// cannot be read.
    /// </summary>
    public static Settings Load(SettingsStorage storage)
    {
        try
        {
            if (storage?.FilePath != null && File.Exists(storage.FilePath))
            {
                using var stream = File.OpenRead(storage.FilePath);
                return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream) ?? new Settings();
            }
        }
        catch (InvalidOperationException)
        {
        }
        return new Settings();
    }

    public void Save(SettingsStorage storage)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(storage.FilePath)!);
        using var stream = File.Create(storage.FilePath);
        new XmlSerializer(typeof(Settings)).Serialize(stream, this);
    }
}

/// <summary>
/// Where the settings are kept: SG_Settings.xml in the user's application data folder.
/// </summary>
public class SettingsStorage
{
    public SettingsStorage(string filePath)
    {
        FilePath = filePath;
    }

    public string FilePath { get; }

    public static SettingsStorage Current { get; set; } = new(Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlneNex", "SheetGen", "SG_Settings.xml"));

    /// <summary>
    /// The open document's file path.
    /// </summary>
    public static string DocumentPath => DocumentAccessProvider.Instance.CurrentDocument?.PathName ?? string.Empty;
}

/// <summary>
/// The parameters sheets are created with under the given settings: the visible sheet columns.
/// </summary>
public static class SheetParameterFormatHelper
{
    public static List<SelectionParameter> BuildParams(Settings settings) =>
        Services.ParametersManagerService.Instance.VisibleSheetParameters;
}
