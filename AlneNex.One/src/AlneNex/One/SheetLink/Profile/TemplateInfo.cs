/*
 * A saved SheetLink profile: the schedules or categories chosen, the parameters with their
 * choices, the layout options and where the export goes. Profiles are kept as JSON files; a file
 * an earlier version wrote (XML, see SheetLinkOld and SheetLinkOldV1) is recognised and not read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Profile
{
    public class TemplateInfo
    {
        public List<long> SelectedCategories { get; set; } = new List<long>();

        public List<ParamExportInfo> SelectedParameters { get; set; } = new List<ParamExportInfo>();

        public long? ElementsCategoryFilter { get; set; }

        public int AlignmentMode { get; set; }

        public bool OnlyVisibleValue { get; set; }

        public int? ExportFiles { get; set; } = 0;

        public string ExportFolder { get; set; }

        public string Serialize() => JsonConvert.SerializeObject(this, Formatting.Indented);

        public static TemplateInfo Deserialize(string content) =>
            string.IsNullOrWhiteSpace(content) ? new TemplateInfo() : JsonConvert.DeserializeObject<TemplateInfo>(content);
    }

    /// <summary>
    /// A profile file of the tool's profile folder.
    /// </summary>
    public class Profile
    {
        public Profile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public string Name => Path.GetFileNameWithoutExtension(FilePath);

        /// <summary>True for a file written by an earlier version of the tool.</summary>
        public bool IsLegacy => SheetLinkOld.TemPlateInfo.IsLegacyTemplate(FilePath) || SheetLinkOldV1.TemplateInfo.IsOldTemplate(FilePath);

        /// <summary>The profile's settings, or null for a legacy file.</summary>
        public TemplateInfo Load() => IsLegacy ? null : TemplateInfo.Deserialize(File.ReadAllText(FilePath));

        public static Profile Save(string folder, string name, TemplateInfo template)
        {
            Directory.CreateDirectory(folder);
            var profile = new Profile(Path.Combine(folder, name + ".json"));
            File.WriteAllText(profile.FilePath, template.Serialize());
            return profile;
        }

        public static List<Profile> GetProfiles(string folder) =>
            Directory.Exists(folder)
                ? Directory.GetFiles(folder).Where(f => f.EndsWith(".json") || f.EndsWith(".xml")).OrderBy(f => f).Select(f => new Profile(f)).ToList()
                : new List<Profile>();

        public override string ToString() => Name;
    }
}
