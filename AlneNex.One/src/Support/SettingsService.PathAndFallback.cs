/*
 * The rest of SettingsService: where the settings file lives (the tool's folder under the
 * add-in's local application data folder), the view name kept when no view is selected (the one
 * saved before, so closing the dialog without a view does not lose it), and the one-line
 * description of a record used in the log.
 */
using System.IO;
using AlneNex.One.Commons.Core;
using AlneNex.One.SectionBox;
using AlneNex.One.SectionBox.Settings.Dto;

namespace Support;

internal partial class SettingsService
{
    private const string SettingsFileName = "SectionBoxSettings.xml";

    private static string SettingsFilePath()
    {
        return Path.Combine(AlneNexApplication.LocalAppDataFolder, Groups.GroupName, SettingsFileName);
    }

    private string FallbackViewName(string path)
    {
        return File.Exists(path) ? serializationService.DeserializeFromFile<SectionBoxDto>(path)?.ViewName : null;
    }

    private static string Describe(SectionBoxDto dto)
    {
        return $"view '{dto.ViewName}', buffer {dto.BufferInternalUnits}, duplicate {dto.IsDuplicate} '{dto.DuplicateName}', isolate {dto.IsolateChecked}";
    }
}
