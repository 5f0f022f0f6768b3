/*
 * The shared parameter file groups parameters are exported under: the kinds a group can be, the
 * groups the session's file and the user's own list hold, the shared parameters the session's file
 * already has (with their groups), and the small steps the group dialog takes on groups and rows.
 * The user's groups are kept in an XML file beside the tool's other settings. Written from the
 * group dialog and its view models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Enums;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager
{
    /// <summary>Where a group comes from (stored in ParameterGroup.GroupType, as GroupTypes values).</summary>
    public static class DefinitionGroupInfoType
    {
        public const int ReadOnly = (int)GroupTypes.Default;
        public const int UserAdded = (int)GroupTypes.Custom;
        public const int Shared = (int)GroupTypes.AttachedFile;
        public const int Current = (int)GroupTypes.CurrentFile;
    }

    /// <summary>A shared parameter of the session's file and the group it is under.</summary>
    public sealed class SharedModelParameter
    {
        public string Name { get; set; }

        public string SharedParameterGroup { get; set; }
    }

    public static class SelectModeltHelper
    {
        public static class CommonInfo
        {
            private static string GroupsFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlneNexOne", "ParaManager", "ParameterGroups.xml");

            /// <summary>The groups of the session: those of its shared parameter file and those the user added.</summary>
            public static List<ParameterGroup> GroupInFamily => Support.SessionState.ExportGroups ??= new List<ParameterGroup>();

            /// <summary>The shared parameters the document's shared parameter file holds, with their groups.</summary>
            public static IEnumerable<SharedModelParameter> GetShareModel(Document document)
            {
                var file = document?.Application.OpenSharedParameterFile();
                if (file == null)
                {
                    return Enumerable.Empty<SharedModelParameter>();
                }
                return file.Groups.Cast<DefinitionGroup>()
                    .SelectMany(g => g.Definitions.Cast<Definition>().Select(d => new SharedModelParameter { Name = d.Name, SharedParameterGroup = g.Name }))
                    .ToList();
            }

            /// <summary>The user's stored groups and the session's groups, one per name.</summary>
            public static List<ParameterGroup> GetDefaultGroups()
            {
                var groups = ReadParameterGroupsXML();
                groups.AddRange(GroupInFamily.Where(g => !groups.Any(a => a.Name == g.Name)));
                return groups;
            }

            public static List<ParameterGroup> GroupCollectionOrderByName(List<ParameterGroup> groups) => groups.GroupCollectionOrderByName();

            internal static List<ParameterGroup> ReadParameterGroupsXML()
            {
                if (!File.Exists(GroupsFile))
                {
                    return new List<ParameterGroup>();
                }
                try
                {
                    using (var stream = File.OpenRead(GroupsFile))
                    {
                        var names = (List<StoredGroup>)new XmlSerializer(typeof(List<StoredGroup>)).Deserialize(stream);
                        return names.Select(n => new ParameterGroup { Name = n.Name, Value = n.Name, GroupType = n.GroupType }).ToList();
                    }
                }
                catch (InvalidOperationException)
                {
                    return new List<ParameterGroup>();
                }
            }

            internal static void WriteParameterGroupsXML(List<ParameterGroup> groups)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(GroupsFile));
                using (var stream = File.Create(GroupsFile))
                {
                    new XmlSerializer(typeof(List<StoredGroup>)).Serialize(stream, groups.Select(g => new StoredGroup { Name = g.Name, GroupType = g.GroupType }).ToList());
                }
            }
        }
    }

    /// <summary>A group as the user's group file stores it.</summary>
    public sealed class StoredGroup
    {
        public string Name { get; set; }

        public int GroupType { get; set; }
    }

    public static class ParameterGroupExtensions
    {
        public static List<ParameterGroup> GroupCollectionOrderByName(this List<ParameterGroup> groups) => groups.OrderBy(g => g.Name).ToList();

        public static void WriteParameterGroupsXML(this List<ParameterGroup> groups) => SelectModeltHelper.CommonInfo.WriteParameterGroupsXML(groups);

        /// <summary>The name trimmed, without the characters Revit refuses in names.</summary>
        public static string PrepareParameterName(this string name) =>
            new string((name ?? string.Empty).Trim().Where(c => "\\:{}[]|;<>?`~".IndexOf(c) < 0).ToArray());

        /// <summary>Ticks or clears the row as the check box is.</summary>
        public static void UpdateParameter(this CheckBox checkBox, ParameterInfo parameter) => parameter.Selected = checkBox.IsChecked == true;

        /// <summary>Gives the row the group the combo box shows.</summary>
        public static void UpdateSelected(this ComboBox comboBox, ParameterInfo parameter)
        {
            if (comboBox.SelectedItem is ParameterGroup group)
            {
                parameter.SelectedExportGroup = group;
            }
        }
    }
}
