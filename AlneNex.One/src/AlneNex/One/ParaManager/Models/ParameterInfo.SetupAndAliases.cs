/*
 * The rest of ParameterInfo: the copy constructor, the setup from a Revit definition that its
 * constructors call, and the members the other ParaManager files read and write on a row. Where
 * those files name a value that ParameterInfo.cs already holds under another name, the member here
 * hands on to that one, so both names read and write the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
{
    public partial class ParameterInfo
    {
        private string _originalValue;

        /// <summary>A row carrying the other row's definition, names, choices and state.</summary>
        public ParameterInfo(ParameterInfo other) : this()
        {
            ParameterName = other.ParameterName;
            Definition = other.Definition;
            Id = other.Id;
            Guid = other.Guid;
            UniqueId = other.UniqueId;
            IsBuiltIn = other.IsBuiltIn;
            IsFamilyParameter = other.IsFamilyParameter;
            IsSharedParameter = other.IsSharedParameter;
            IsProjectParameter = other.IsProjectParameter;
            SelectedDiscipline = other.SelectedDiscipline ?? SelectedDiscipline;
            SelectedDataType = other.SelectedDataType ?? SelectedDataType;
            SelectedGroup = other.SelectedGroup ?? SelectedGroup;
            SelectedMap = other.SelectedMap ?? SelectedMap;
            if (other.SelectedBinding != null)
            {
                SelectedBinding = other.SelectedBinding;
            }
            Description = other.Description;
            Value = other.Value;
            Formula = other.Formula;
            FamilyName = other.FamilyName;
            CheckForCategoriesChanges(other.Categories.Where(a => a.IsChecked == true).ToList());
            ParameterModifiedName = other.ParameterModifiedName;
            UpdateStates = other.UpdateStates;
        }

        /// <summary>
        /// Fills the row from a Revit definition: its name, data type (and the discipline that lists
        /// it), group, kind and GUID. The row then counts as existing in the document.
        /// </summary>
        private void SetInitialValues(Definition definition)
        {
            Definition = definition;
            ParameterName = definition.Name;
            var dataType = ParameterTypeInfo.FromDataType(definition.GetDataType());
            if (dataType != null)
            {
                SelectedDiscipline = Disciplines.FirstOrDefault(a => a.Value == dataType.Disciplines) ?? SelectedDiscipline;
                SelectedDataType = DataTypes.FirstOrDefault(a => a.Equals(dataType)) ?? dataType;
            }
            SelectedGroup = Groups.FirstOrDefault(a => a.Value == definition.GetGroupTypeId()?.TypeId) ?? SelectedGroup;
            if (definition is ExternalDefinition externalDefinition)
            {
                Guid = externalDefinition.GUID.ToString();
                IsSharedParameter = true;
            }
            if (definition is InternalDefinition internalDefinition)
            {
                IsBuiltIn = internalDefinition.BuiltInParameter != BuiltInParameter.INVALID;
            }
            ParameterModifiedName = definition.Name;
            UpdateStates = UpdateStates.Existing;
        }

        /// <summary>The row's (edited) name, the one the parameter gets.</summary>
        public string Name
        {
            get => ParameterModifiedName;
            set => ParameterModifiedName = value;
        }

        public UpdateStates State
        {
            get => UpdateStates;
            set => UpdateStates = value;
        }

        public UpdateStates UpdateState
        {
            get => UpdateStates;
            set => UpdateStates = value;
        }

        public void SetState(UpdateStates state) => UpdateStates = state;

        /// <summary>True for an instance parameter; setting it picks the instance or type mapping.</summary>
        public bool Instance
        {
            get => IsInstance;
            set
            {
                SelectedMap = Maps.FirstOrDefault(m => m.Map == (value ? MappingEnum.Instance : MappingEnum.Type)) ?? SelectedMap;
                OnPropertyChanged();
            }
        }

        /// <summary>The group the row is under, as the grid's group column picks it.</summary>
        public GroupInfo Group { get => SelectedGroup; set => SelectedGroup = value; }

        /// <summary>The data type chosen for the row, as the grid's data type column picks it.</summary>
        public ParameterTypeInfo DataType { get => SelectedDataType; set => SelectedDataType = value; }

        /// <summary>The type id of the group the row is under.</summary>
        public ForgeTypeId GroupTypeId => SelectedGroup == null ? null : new ForgeTypeId(SelectedGroup.Value);

        /// <summary>The data type the parameter is made with: a family type row's category, else the selected type's spec.</summary>
        public ForgeTypeId DataTypeId =>
            SelectedDataType?.IsParamType == true && SelectedCategory != null
                ? Autodesk.Revit.DB.Category.GetBuiltInCategoryTypeId(SelectedCategory.BuiltInCategory)
                : SelectedDataType?.Key;

        /// <summary>The id of the parameter in the document (a family parameter's element id).</summary>
        public long KeyOfDefinition
        {
            get => Id;
            set => Id = value;
        }

        public bool IsFormula => HasFormula;

        public bool IsNewParameter { get; set; }

        /// <summary>The definition the document holds for the row; a project parameter's key in the binding map.</summary>
        public Definition InternalDefinition => Definition;

        /// <summary>Points the row at the definition the document now holds for it; the row keeps its state.</summary>
        public void UpdateDefinition(Definition definition)
        {
            Definition = definition;
            if (definition is InternalDefinition internalDefinition && internalDefinition.Id != ElementId.InvalidElementId)
            {
                Id = internalDefinition.Id.Value;
            }
        }

        /// <summary>The ids of the checked categories.</summary>
        public List<long> GetCategoryIds() => Categories.Where(c => c.IsChecked == true).Select(c => c.Id).ToList();

        /// <summary>Checks exactly the given categories and takes them as the new baseline of what is bound.</summary>
        public void SetCategoryIds(List<long> ids)
        {
            Categories.ForEach(c => c.IsChecked = ids.Contains(c.Id));
            RefreshAssignedCategories();
            BackupAssignedCategories = AssignedCategories;
        }

        /// <summary>A row read from a shared parameter file's definition: a shared parameter.</summary>
        public static ParameterInfo CreateFromExtDef(ExternalDefinition definition) => new ParameterInfo(definition) { IsSharedParameter = true };

        /// <summary>The shared file group the row is exported to.</summary>
        public ParameterGroup ParameterGroup
        {
            get => SelectedExportGroup;
            set => SelectedExportGroup = value;
        }

        public void SetParameterGroup(ParameterGroup group) => SelectedExportGroup = group;

        /// <summary>Offers the given groups; the row keeps its group when they hold it.</summary>
        public void SetParameterGroup(List<ParameterGroup> groups)
        {
            var selected = SelectedExportGroup;
            ExportGroups = groups;
            SelectedExportGroup = groups.FirstOrDefault(g => g.Equals(selected)) ?? selected;
        }

        public ParameterTypeInfo ParameterType
        {
            get => SelectedDataType;
            set => SelectedDataType = value;
        }

        public List<ParameterTypeInfo> ParameterTypes => DataTypes;

        public bool IsVisibleBoolean => IsVisible;

        public bool UserModifiableBoolean => IsUserModifiable;

        public bool UsermodifiableBoolean
        {
            get => IsUserModifiable;
            set => IsUserModifiable = value;
        }

        public bool IsHideWhenNoValueBoolean => IsHideWhenNoValue;

        public bool IsExisting
        {
            get => UpdateStates == UpdateStates.Existing;
            set
            {
                if (value)
                {
                    UpdateStates = UpdateStates.Existing;
                }
            }
        }

        public ParametersStorge ParametersStorages
        {
            get => SelectedBinding;
            set
            {
                if (value != null)
                {
                    SelectedBinding = value;
                }
            }
        }

        /// <summary>The row's check mark in the grid.</summary>
        public bool IsSelected
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        /// <summary>The storage the row is made as (shared, family or project parameter).</summary>
        public ParametersStorge EntryType
        {
            get => SelectedBinding;
            set
            {
                if (value != null)
                {
                    SelectedBinding = value;
                }
            }
        }

        public List<ParametersStorge> AllowedEntryTypes => Bindings;

        public ParameterTypeInfo TypeValue
        {
            get => SelectedDataType;
            set => SelectedDataType = value;
        }

        public List<ParameterTypeInfo> AllowedTypes => DataTypes;

        /// <summary>How many elements of the session's document carry the parameter (none for a row not yet made).</summary>
        public int ElementsCount =>
            Definition == null || Support.SessionState.Doc == null
                ? 0
                : new FilteredElementCollector(Support.SessionState.Doc).WhereElementIsNotElementType().Count(e => e.get_Parameter(Definition) != null);

        /// <summary>Elements of the document carry the parameter.</summary>
        public bool IsInUse => ElementsCount > 0;

        /// <summary>The row's tick in the export and import dialogs.</summary>
        public bool CheckForExport
        {
            get => IsCheckedForExport;
            set => IsCheckedForExport = value;
        }

        public GroupInfo GroupInfo
        {
            get => SelectedGroup;
            set => SelectedGroup = value;
        }

        public MappingParameter MappingParameter
        {
            get => SelectedMap;
            set => SelectedMap = value;
        }

        public bool IsShared => IsSharedParameter;

        /// <summary>The shared file group the row is exported under.</summary>
        public ParameterGroup BaseDefine
        {
            get => SelectedExportGroup;
            set => SelectedExportGroup = value;
        }

        public void AddGroup(List<ParameterGroup> groups) => SetParameterGroup(groups);

        /// <summary>The row's tick in the group dialog.</summary>
        public bool Selected
        {
            get => IsCheckedForExport;
            set => IsCheckedForExport = value;
        }

        /// <summary>The identity text a row is matched and searched by (a shared parameter's GUID).</summary>
        public string UniqueIdRef
        {
            get => Guid;
            set => Guid = value;
        }

        public ParametersStorge Storge
        {
            get => SelectedBinding;
            set
            {
                if (value != null)
                {
                    SelectedBinding = value;
                }
            }
        }

        public List<ParametersStorge> Storges => Bindings;

        /// <summary>The name the parameter had when the row was read.</summary>
        public string OldValue
        {
            get => ParameterName;
            set => ParameterName = value;
        }

        public MappingParameter GroupForRibbon
        {
            get => SelectedMap;
            set => SelectedMap = value;
        }

        public List<MappingParameter> MappingParameters => Maps;

        public ParameterTypeInfo UnitType
        {
            get => SelectedDataType;
            set => SelectedDataType = value;
        }

        public List<ParameterTypeInfo> UnitTypes => DataTypes;

        public DisciplineInfo Discipline
        {
            get => SelectedDiscipline;
            set => SelectedDiscipline = value;
        }

        /// <summary>Whether the export and import dialogs let the row be ticked.</summary>
        public bool IsSelectable { get; set; } = true;

        public bool Reporting { get; set; }

        public long ID
        {
            get => Id;
            set => Id = value;
        }

        /// <summary>The label of the group the row is under.</summary>
        public string GroupTypeName => SelectedGroup?.Name;

        public bool IsUserEditable => IsUserModifiable;

        public bool IsEnabled
        {
            get => IsCheckedForExport;
            set => IsCheckedForExport = value;
        }

        public CategoryInfo Category
        {
            get => SelectedCategory;
            set => SelectedCategory = value;
        }

        /// <summary>The category of a family type row (the window's accessor pair).</summary>
        public CategoryInfo GetCategoryInfo() => SelectedCategory;

        public void SetCategoryInfo(CategoryInfo category) => SelectedCategory = category;

        public void SetCategory(CategoryInfo category) => SelectedCategory = category;

        /// <summary>The data type chosen for the row.</summary>
        public ParameterTypeInfo ChoosedParameterType => SelectedDataType;

        /// <summary>The document's category of a family type row, as the window last set it.</summary>
        public Category FamilyTypeCategory { get; private set; }

        public void SetInsList(Category category) => FamilyTypeCategory = category;

        /// <summary>The name the grid sorts and shows.</summary>
        public string DisplayName => ParameterName;

        /// <summary>The value cell of the transfer panel.</summary>
        public string DataBinding
        {
            get => Value;
            set => Value = value;
        }

        /// <summary>The value the row was read with, which the transfer panel's Clear restores.</summary>
        public string InitBinding => InitialValue;

        public bool IsBuiltInParameter => IsBuiltIn;

        /// <summary>A shared parameter, whose name is its definition's and whose GUID the row shows.</summary>
        public bool IsSharePartial => IsSharedParameter;

        public BuiltInParameter BuiltInParameter { get; set; } = BuiltInParameter.INVALID;

        public ParametersStorge StorgeInfo
        {
            get => SelectedBinding;
            set => SelectedBinding = value;
        }

        public List<ParametersStorge> StorgeInfoDataCollection => Bindings;

        public List<MappingParameter> MappingParametersDataCollection => Maps;

        public long ElementIdValue
        {
            get => Id;
            set => Id = value;
        }

        public int ParameterId
        {
            get => (int)Id;
            set => Id = value;
        }

        public string GuidString
        {
            get => Guid;
            set => Guid = value;
        }

        public bool IsReporting
        {
            get => Reporting;
            set => Reporting = value;
        }

        /// <summary>Whether the row can be deleted (built-in parameters cannot).</summary>
        public bool IsDeletable { get; set; }

        /// <summary>The row's name as the family window recorded it before an update.</summary>
        public string OldName { get; set; }

        /// <summary>The row's value is an element id, which the reports show.</summary>
        public bool ShowInReport { get; set; }

        public CategoryInfo CategoryInfo
        {
            get => SelectedCategory;
            set => SelectedCategory = value;
        }

        public ParameterTypeInfo ParameterTypeInfo
        {
            get => SelectedDataType;
            set => SelectedDataType = value;
        }

        /// <summary>The value to be written (the value the row shows).</summary>
        public string CurrentValue
        {
            get => Value;
            set => Value = value;
        }

        /// <summary>The value the row had when it was read.</summary>
        public string InitialValue
        {
            get => OriginalValue;
            set => OriginalValue = value;
        }

        public UpdateStates NeedsUpdate
        {
            get => UpdateStates;
            set => UpdateStates = value;
        }

        /// <summary>Ticks or clears the row, telling the bindings.</summary>
        public void SetAndNotify(bool isChecked) => IsChecked = isChecked;

        /// <summary>The id the parameter got in the family it was last transferred to.</summary>
        public long PID { get; set; }

        /// <summary>The GUID of the shared parameter a transferred row came from.</summary>
        public string SourceGuid { get; set; }

        public ExternalDefinition ExternalDefinition => Definition as ExternalDefinition;

        /// <summary>A type parameter's value is set in every type of the family.</summary>
        public bool SetValueEnable => !IsInstance;

        public string GetGuid() => Guid;

        public long GetId() => Id;

        /// <summary>True for the parameters a user defines (shared, project or family parameters), which the grids let one edit.</summary>
        public bool IsSystemParameter() => IsSharedParameter || IsProjectParameter || IsFamilyParameter;

        /// <summary>The label of the group the row is under.</summary>
        public string GroupName => SelectedGroup?.Name;

        /// <summary>The name the parameter has in the document.</summary>
        public string OriginalName => ParameterName;

        public System.Guid GUID => System.Guid.TryParse(Guid, out var guid) ? guid : System.Guid.Empty;

        /// <summary>The value the parameter had when the row was read.</summary>
        public string OriginalValue
        {
            get => _originalValue;
            set => _originalValue = value;
        }
    }
}
