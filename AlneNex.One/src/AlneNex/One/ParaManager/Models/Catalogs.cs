/*
 * The predefined lists every new parameter row picks from (ParameterInfo's constructors read
 * them): the Revit parameter groups, the disciplines, the type/instance mapping, the storages and
 * the shared file groups offered for export, and the document's categories once the session has
 * read them. Written from those callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Enums;
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
{
    public partial class GroupInfo
    {
        private static List<GroupInfo> _groupsInfo;

        /// <summary>Every built-in parameter group, by label; Value and GroupId hold the group's type id.</summary>
        public static List<GroupInfo> GroupsInfo => _groupsInfo ??= ParameterUtils.GetAllBuiltInGroups()
            .Select(a => new GroupInfo { Name = LabelUtils.GetLabelForGroup(a), Value = a.TypeId, GroupId = a.TypeId })
            .OrderBy(a => a.Name)
            .ToList();

        /// <summary>A group the workbook's group list leaves out.</summary>
        public bool MarkDefault { get; set; }
    }

    public partial class DisciplineInfo
    {
        private static List<DisciplineInfo> _disciplinesInfo;

        /// <summary>The disciplines the data types are listed under; Value is the Disciplines name.</summary>
        public static List<DisciplineInfo> DisciplinesInfo => _disciplinesInfo ??= Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>()
            .Select(a => new DisciplineInfo { Name = a.ToString(), Value = a.ToString() })
            .ToList();
    }

    public partial class MappingParameter
    {
        public MappingEnum MappingParameterEnum => Map;

        /// <summary>The mapping a family parameter's row starts on: Type, the default; the window then sets the row's instance flag.</summary>
        public static MappingEnum Parametermapping(Autodesk.Revit.DB.ElementId parameterId) => MappingEnum.Type;

        /// <summary>Type first (the default of a new row), then Instance.</summary>
        public static List<MappingParameter> Create() => new List<MappingParameter>
        {
            new MappingParameter { Name = LangDictCommon.Type, Value = MappingEnum.Type.ToString(), Map = MappingEnum.Type },
            new MappingParameter { Name = LangDictCommon.Instance, Value = MappingEnum.Instance.ToString(), Map = MappingEnum.Instance }
        };

        public bool IsEqual(MappingParameter other) => other != null && Map == other.Map;
    }

    public partial class ParametersStorge
    {
        public ParametersStorgeEnum ParameterStorgeEnum => Storge;

        public ParametersStorgeEnum StorageType => Storge;

        public ParametersStorgeEnum ParameterStorge => Storge;

        public static implicit operator ParametersStorgeEnum(ParametersStorge storge) => storge?.Storge ?? ParametersStorgeEnum.NoValue;

        /// <summary>The storages of the open session (see SessionState), else shared, family and project storage.</summary>
        public static List<ParametersStorge> Create()
        {
            var storges = Support.SessionState.ParametersStorges;
            if (storges != null && storges.Count > 0)
            {
                return storges.Select(a => new ParametersStorge { Name = a.Name, Storge = a.Storge, IsChecked = a.IsChecked }).ToList();
            }
            return new List<ParametersStorge>
            {
                new ParametersStorge { Name = LangDictCommon.SharedParameter, Storge = ParametersStorgeEnum.SharedParameter },
                new ParametersStorge { Name = LangDictCommon.FamilyParameter, Storge = ParametersStorgeEnum.FamilyParameter },
                new ParametersStorge { Name = LangDictCommon.ProjectParameter, Storge = ParametersStorgeEnum.ProjectParameter, IsChecked = true }
            };
        }
    }

    public partial class ParametersStorge
    {
        /// <summary>The tick of the transfer panel's storage list.</summary>
        public bool IsSelected
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        /// <summary>
        /// The storage filters of a grid: "all" first, then the storages a row can have: shared
        /// and project parameters in a model, shared, family and built-in parameters in a family.
        /// Every filter starts on.
        /// </summary>
        public static List<ParametersStorge> CreateFilters(bool isModel)
        {
            var filters = new List<ParametersStorge>
            {
                new ParametersStorge { Name = LangDictCommon.All, Storge = ParametersStorgeEnum.NoValue, IsChecked = true },
                new ParametersStorge { Name = LangDictCommon.SharedParameter, Storge = ParametersStorgeEnum.SharedParameter, IsChecked = true }
            };
            if (isModel)
            {
                filters.Add(new ParametersStorge { Name = LangDictCommon.ProjectParameter, Storge = ParametersStorgeEnum.ProjectParameter, IsChecked = true });
            }
            else
            {
                filters.Add(new ParametersStorge { Name = LangDictCommon.FamilyParameter, Storge = ParametersStorgeEnum.FamilyParameter, IsChecked = true });
                filters.Add(new ParametersStorge { Name = nameof(ParametersStorgeEnum.BuiltIn), Storge = ParametersStorgeEnum.BuiltIn, IsChecked = true });
            }
            return filters;
        }
    }

    public partial class ParameterGroup
    {
        /// <summary>"All" first, the default group second, then the groups of the session's shared parameter file.</summary>
        public static List<ParameterGroup> GetGroups()
        {
            var groups = new List<ParameterGroup>
            {
                new ParameterGroup { Name = LangDictCommon.All, Value = LangDictCommon.All, IsAll = true },
                new ParameterGroup { Name = LangDictPM.DefaultGroup, Value = LangDictPM.DefaultGroup, GroupType = (int)GroupTypes.Default }
            };
            foreach (var group in Support.SessionState.ExportGroups ?? new List<ParameterGroup>())
            {
                if (!groups.Contains(group))
                {
                    groups.Add(group);
                }
            }
            return groups;
        }

        public string GetName() => Value;

        public static ParameterGroup ParameterGroupInit() => new ParameterGroup();

        public void SetName(string name)
        {
            Name = name;
            Value = name;
        }

        public void SetGType(int groupType) => GroupType = groupType;

        public UpdateStates UpdateState { get; set; }

        public UpdateStates SelectedGroupAction { get; set; }

        /// <summary>The shared parameter file the group was read from.</summary>
        public string TranslatedName { get; set; }
    }

    public partial class CategoryInfo
    {
        public bool IsCollapsed { get; set; }

        public string DisplayName => Name;

        /// <summary>The category's element id (the BuiltInCategory value).</summary>
        public long ElementCategoryId => Id;

        public long ID => Id;

        /// <summary>The check mark under the name the category lists use.</summary>
        public bool? IsSelected
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        /// <summary>The document's categories that the session has read; empty before a session starts.</summary>
        public static List<CategoryInfo> Create() => Support.SessionState.Categories ?? new List<CategoryInfo>();
    }
}
