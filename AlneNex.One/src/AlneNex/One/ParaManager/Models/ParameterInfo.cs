/*
 * Holds the editable state of one parameter for a parameter-management grid, and tracks whether
 * that parameter must be created, modified, duplicated, deleted or left as it is. Most setters
 * store a value, move UpdateStates to Modified under fixed rules, and raise OnPropertyChanged so
 * bound views refresh. The constructors fill the pick lists and select defaults in a set order.
 * Choosing a discipline filters DataTypes, which picks a data type, which in turn picks a group.
 * Checked categories are compared as sorted, joined name strings, and a backup string keeps the
 * first assignment so that removed categories can be found later. The name helpers append numbered
 * suffixes until a name is free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.Commons.Extensions;
using AlneNex.One.ParaManager.Commons.Models;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models.Enums;

namespace AlneNex.One.ParaManager.Models
{
    public partial class ParameterInfo : ModelBase, ICloneable
    {
        #region Private Properties

        /// <summary>
        /// Starts true so that a new parameter is shown until a filter clears it; the setter raises
        /// no change notification.
        /// </summary>
        private bool _isPassFilter = true;

        private MappingParameter _selectedMap;
        private string _value = "";
        private string _formula;
        private ParameterTypeInfo _selectedDataType;
        private bool _isChecked;
        private bool _isCheckedForExport;
        private string _parameterName;
        private string _parameterModifiedName;
        private GroupInfo _selectedGroup;
        private UpdateStates _updateStates;
        private string _toolTipMessage;
        private CategoryInfo _selectedCategory;
        private DisciplineInfo _selectedDiscipline;
        private bool _isUserModifiable = true;
        private bool _isVisible = true;
        private bool _isReadOnly;
        private bool _isHideWhenNoValue;
        private bool _isSharedParameter;
        private bool _isFamilyParameter;
        private bool _isProjectParameter;
        private bool _enableState = true;
        private string _description = "";
        /// <summary>
        /// New parameters default to ValuesAligned, which is one of the two entries offered by
        /// ParameterGroupActionlst.
        /// </summary>
        private ParameterGroupAction _parameterGroupAction = ParameterGroupAction.ValuesAligned;
        /// <summary>
        /// Each instance gets its own list from GetGroups; the constructors then select its second
        /// entry, so the list needs at least two groups.
        /// </summary>
        private List<ParameterGroup> _exportGroups = ParameterGroup.GetGroups();
        private ParameterGroup _selectedExportGroup;
        private ParametersStorge _selectedBinding;
        /// <summary>
        /// Every instance starts with a newly generated GUID in string form, so two new parameters
        /// never share one until Guid is set.
        /// </summary>
        private string _guid = new GuidEnum(System.Guid.NewGuid()).Guid.ToString();
        private string _bindingName;
        /// <summary>
        /// Counter is excluded from XML serialization and is not read anywhere in this class.
        /// </summary>
        private int _counter = 1;
        private bool _canAssignFormula = true;
        private bool _ignoreParameter;

        #endregion

        #region Public Properties

        public bool IsPassFilter
        {
            get => _isPassFilter;
            set
            {
                _isPassFilter = value;
            }
        }

        /// <summary>
        /// A new two-item list is built on every read, holding the descriptions of Yes and then No.
        /// </summary>
        public List<string> YesNoList
        {
            get
            {
                var yesNoList = new List<string>();
                yesNoList.Add(YesNoState.Yes.GetDescription());
                yesNoList.Add(YesNoState.No.GetDescription());
                return yesNoList;
            }
        }

        public bool IsUserModifiable
        {
            get { return _isUserModifiable; }
            set
            {
                // Assigning the same value returns early, so the state stays as it is and no
                // notification is raised.
                if (_isUserModifiable == value) return;

                _isUserModifiable = value;

                // Missed and ToDuplicate are kept as they are. Any other state, including ToCreate
                // and ToDelete, becomes Modified. Description, IsVisible, IsHideWhenNoValue and
                // ParameterGroupAction use the same rule.
                switch (UpdateStates)
                {
                    case UpdateStates.Missed:
                    case UpdateStates.ToDuplicate:
                        break;
                    default:
                        UpdateStates = UpdateStates.Modified;
                        break;
                }

                OnPropertyChanged("IsUserModifiable");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                // string.Equals is ordinal and case-sensitive, so changing only the casing of the
                // text still counts as an edit.
                if (string.Equals(_description, value)) return;

                _description = value;

                switch (UpdateStates)
                {
                    case UpdateStates.Missed:
                    case UpdateStates.ToDuplicate:
                        break;
                    default:
                        UpdateStates = UpdateStates.Modified;
                        break;
                }

                OnPropertyChanged("Description");
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value) return;

                // The state changes before the field is stored; nothing in between reads
                // _isVisible, so the order has no effect.
                switch (UpdateStates)
                {
                    case UpdateStates.Missed:
                    case UpdateStates.ToDuplicate:
                        break;
                    default:
                        UpdateStates = UpdateStates.Modified;
                        break;
                }
                _isVisible = value;

                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsHideWhenNoValue
        {
            get { return _isHideWhenNoValue; }
            set
            {
                if (_isHideWhenNoValue == value) return;

                _isHideWhenNoValue = value;

                switch (UpdateStates)
                {
                    case UpdateStates.Missed:
                    case UpdateStates.ToDuplicate:
                        break;
                    default:
                        UpdateStates = UpdateStates.Modified;
                        break;
                }

                OnPropertyChanged("IsHideWhenNoValue");
            }
        }

        public string Guid
        {
            get { return _guid; }
            set
            {
                _guid = value;
            }
        }

        /// <summary>
        /// Returns the result of GetGuid only when a binding is selected and its storage kind is
        /// SharedParameter; in every other case, including a null binding, it returns an empty
        /// string. SelectedBinding raises the notification for this property.
        /// </summary>
        public string ShardParameterGuid
        {
            get
            {
                if (SelectedBinding != null)
                {
                    if (SelectedBinding.Storge == ParametersStorgeEnum.SharedParameter)
                    {
                        return this.GetGuid();
                    }
                }

                return "";
            }
        }

        private string _uniqueId;

        public string UniqueId
        {
            get
            {
                return _uniqueId;
            }
            set
            {
                _uniqueId = value;
            }
        }

        public string ParameterName
        {
            get { return _parameterName; }
            set
            {
                // The name is trimmed, and null becomes an empty string. Unlike
                // ParameterModifiedName, this setter leaves UpdateStates unchanged, even if the
                // two names now differ.
                _parameterName = value?.Trim() ?? string.Empty;
                OnPropertyChanged("ParameterName");
            }
        }

        /// <summary>
        /// The list is static, so it is shared by every ParameterInfo, and assigning the property
        /// replaces it for all of them.
        /// </summary>
        private static List<string> _parameterGroupActionlst = new List<string>() { ParameterGroupAction.Update.GetDescription(), ParameterGroupAction.ValuesAligned.GetDescription() };

        public static List<string> ParameterGroupActionlst
        {
            get { return _parameterGroupActionlst; }
            set { _parameterGroupActionlst = value; }
        }

        public ParameterGroupAction ParameterGroupAction
        {
            get => _parameterGroupAction;
            set
            {
                if (_parameterGroupAction == value) return;

                switch (UpdateStates)
                {
                    case UpdateStates.Missed:
                    case UpdateStates.ToDuplicate:
                        break;
                    default:
                        UpdateStates = UpdateStates.Modified;
                        break;
                }
                _parameterGroupAction = value;
                OnPropertyChanged(nameof(ParameterGroupAction));
            }
        }

        public string ParameterModifiedName
        {
            get { return _parameterModifiedName; }
            set
            {
                // Input is trimmed, and null becomes an empty string before the comparison below,
                // so _parameterModifiedName is never null after a set.
                _parameterModifiedName = value?.Trim() ?? string.Empty;

                // The comparison ignores case. If _parameterName is still null, Equals returns
                // false and the name counts as changed.
                if (!_parameterModifiedName.Equals(_parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    // A name that differs from ParameterName marks the parameter Modified unless
                    // it is Missed, ToDuplicate or ToCreate (a new row is still to be created).
                    if (UpdateStates != UpdateStates.Missed)
                    {
                        if (UpdateStates != UpdateStates.ToDuplicate && UpdateStates != UpdateStates.ToCreate)
                        {
                            UpdateStates = UpdateStates.Modified;
                        }
                    }
                }
                else if (_updateStates != UpdateStates.Missed)
                {
                    UpdateStates = UpdateStates.ToCreate;
                    if (!GlobalProperties.IsFamilyDocument || this.GetId() > 0)
                    {
                        UpdateStates = UpdateStates.Existing;
                    }
                }

                OnPropertyChanged("ParameterModifiedName");
            }
        }

        public bool IsInstance
        {
            // A null SelectedMap gives null, which is not equal to Instance, so the result is
            // false.
            get { return SelectedMap?.Map == MappingEnum.Instance; }
        }

        /// <summary>
        /// XmlIgnore keeps this and the other marked members out of XmlSerializer output, so they
        /// have to be rebuilt after the object is deserialized.
        /// </summary>
        [XmlIgnore]
        public int Counter
        {
            get => _counter;
            set => _counter = value;
        }

        private List<GroupInfo> _groups = GroupInfo.GroupsInfo;

        [XmlIgnore]
        public List<GroupInfo> Groups
        {
            get => _groups;
            set => _groups = value;
        }

        private List<CategoryInfo> _categories;

        [XmlIgnore]
        public List<CategoryInfo> Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }

        private List<DisciplineInfo> _disciplines = DisciplineInfo.DisciplinesInfo;

        [XmlIgnore]
        public List<DisciplineInfo> Disciplines
        {
            get { return _disciplines; }
            set { _disciplines = value; }
        }

        private List<ParameterTypeInfo> _dataTypes;

        [XmlIgnore]
        public List<ParameterTypeInfo> DataTypes
        {
            get { return _dataTypes; }
            set
            {
                _dataTypes = value;
                OnPropertyChanged("DataTypes");
            }
        }

        private List<MappingParameter> _maps = MappingParameter.Create();

        [XmlIgnore]
        public List<MappingParameter> Maps
        {
            get { return _maps; }
            set { _maps = value; }
        }

        private List<ParametersStorge> _bindings = ParametersStorge.Create();

        [XmlIgnore]
        public List<ParametersStorge> Bindings
        {
            get { return _bindings; }
            set { _bindings = value; }
        }

        private Definition _definition;

        [XmlIgnore]
        public Definition Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        private long _parameterId;

        [XmlIgnore]
        public long Id
        {
            get { return _parameterId; }
            set { _parameterId = value; }
        }

        [XmlIgnore]
        public UpdateStates UpdateStates
        {
            get => _updateStates;
            set
            {
                _updateStates = value;
                // Clearing ToolTipMessage stores a value that the getter never returns, because
                // the getter recomputes the text from UpdateStates. The assignment serves to raise
                // the ToolTipMessage notification whenever the state changes.
                ToolTipMessage = "";
                OnPropertyChanged(nameof(UpdateStates));
            }
        }

        private bool _isElementIdStorage;

        [XmlIgnore]
        public bool IsFamilyParameter
        {
            get => _isFamilyParameter;
            set
            {
                _isFamilyParameter = value;
                OnPropertyChanged(nameof(IsFamilyParameter));
                // Raises EnableState as well, so bound controls read the computed enable flag
                // again when the parameter kind changes.
                OnPropertyChanged("EnableState");
            }
        }

        [XmlIgnore]
        public bool IsElementIdStorage
        {
            get => _isElementIdStorage;
            // No notification is raised here, although in legacy mode this flag decides
            // EnableState.
            set => _isElementIdStorage = value;
        }

        [XmlIgnore]
        public bool IsSharedParameter
        {
            get => _isSharedParameter;
            set
            {
                _isSharedParameter = value;
                OnPropertyChanged(nameof(IsSharedParameter));
                OnPropertyChanged("EnableState");
            }
        }

        [XmlIgnore]
        public bool IsProjectParameter
        {
            get => _isProjectParameter;
            set
            {
                _isProjectParameter = value;
                OnPropertyChanged(nameof(IsProjectParameter));
            }
        }

        [XmlIgnore]
        public bool EnableState
        {
            // Computed on every read, and the setter's stored value is not used. Legacy mode
            // disables element-id storage parameters and parameters for which IsSystemParameter
            // returns true, then enables any that are not built-in. In a family document, only
            // non-built-in parameters are enabled. Otherwise, built-in parameters are enabled, and
            // non-built-in ones follow IsSystemParameter.
            get
            {
                if (GlobalProperties.Settings.IsLegacyMode)
                {
                    if (IsElementIdStorage || this.IsSystemParameter())
                    {
                        return false;
                    }

                    return IsBuiltIn == false;
                }

                if (GlobalProperties.IsFamilyDocument)
                {
                    return IsBuiltIn == false;
                }

                if (!IsBuiltIn)
                {
                    return this.IsSystemParameter();
                }

                return true;
            }
            set
            {
                _enableState = value;
            }
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        /// <summary>
        /// Both null and an empty formula count as having no formula. The Formula setter raises
        /// this property's notification.
        /// </summary>
        public bool HasFormula => !string.IsNullOrEmpty(Formula);

        [XmlIgnore]
        public bool IsBuiltIn { get; set; }

        public List<ParameterGroup> ExportGroups
        {
            get => _exportGroups;
            set
            {
                _exportGroups = value;
                OnPropertyChanged(nameof(ExportGroups));
            }
        }

        public ParameterGroup SelectedExportGroup
        {
            get => _selectedExportGroup;
            set
            {
                _selectedExportGroup = value;
                OnPropertyChanged(nameof(SelectedExportGroup));
            }
        }

        public string ToolTipMessage
        {
            get
            {
                // The text comes only from UpdateStates, and Missed or any unlisted state gives an
                // empty string. A value assigned through the setter is overwritten on the next
                // read.
                switch (UpdateStates)
                {
                    case UpdateStates.Modified:
                        _toolTipMessage = "Parameter Modified";
                        break;
                    case UpdateStates.ToCreate:
                        _toolTipMessage = "New Parameter";
                        break;
                    case UpdateStates.ToDuplicate:
                        _toolTipMessage = "Duplicating";
                        break;
                    case UpdateStates.ToDelete:
                        _toolTipMessage = "Parameter Deleted";
                        break;
                    case UpdateStates.Existing:
                        _toolTipMessage = "Parameter Exist";
                        break;
                    default:
                        _toolTipMessage = "";
                        break;
                }

                return _toolTipMessage;
            }
            set
            {
                _toolTipMessage = value;
                OnPropertyChanged(nameof(ToolTipMessage));
            }
        }

        private string _backupAssignedCategories;

        /// <summary>
        /// Set once by RefreshAssignedCategories, the first time it is empty. It then serves as the
        /// baseline that HasUnassignedCategories compares against.
        /// </summary>
        public string BackupAssignedCategories
        {
            get => _backupAssignedCategories;
            set => _backupAssignedCategories = value;
        }

        private string _assignedCategories;

        /// <summary>
        /// Holds the checked category names, sorted and joined by RefreshAssignedCategories, in the
        /// same ", " format that SplitJoined splits.
        /// </summary>
        public string AssignedCategories
        {
            get => _assignedCategories;
            set
            {
                _assignedCategories = value;
                OnPropertyChanged(nameof(AssignedCategories));
            }
        }

        public GroupInfo SelectedGroup
        {
            get => _selectedGroup;
            set
            {
                _selectedGroup = value;
                // Only Existing becomes Modified here, so a ToCreate or ToDuplicate parameter
                // keeps its state. Value, Formula, SelectedMap and SelectedBinding follow this
                // narrower rule.
                if (UpdateStates == UpdateStates.Existing)
                {
                    UpdateStates = UpdateStates.Modified;
                }

                OnPropertyChanged(nameof(SelectedGroup));
            }
        }

        public CategoryInfo SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                _selectedCategory = value;
                OnPropertyChanged(nameof(SelectedCategory));
            }
        }

        public DisciplineInfo SelectedDiscipline
        {
            get => _selectedDiscipline;
            set
            {
                _selectedDiscipline = value;
                // DataTypes is replaced by the types whose Disciplines match the new discipline,
                // and the first one is selected. A null discipline, or one with no matching types,
                // throws here. Selecting the data type also reselects the group, which turns an
                // Existing parameter into Modified.
                DataTypes = ParameterTypeInfo.ParameterTypeInfos
                    .Where(G => G.Disciplines == _selectedDiscipline.Value).ToList();
                // Through the SelectedDataType setter, this also runs AssignGroupFromDataType.
                SelectedDataType = DataTypes[0];
                OnPropertyChanged(nameof(SelectedDiscipline));
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
                // The grids' row ticks show it as IsSelected.
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsCheckedForExport
        {
            get { return _isCheckedForExport; }
            set
            {
                _isCheckedForExport = value;
                OnPropertyChanged("IsCheckedForExport");
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;

                if (UpdateStates == UpdateStates.Existing)
                {
                    UpdateStates = UpdateStates.Modified;
                }

                OnPropertyChanged("Value");
            }
        }

        public string Formula
        {
            get { return _formula; }
            set
            {
                _formula = value;

                // Assigning the same formula again still turns an Existing parameter into
                // Modified, because there is no equality check.
                if (UpdateStates == UpdateStates.Existing)
                {
                    UpdateStates = UpdateStates.Modified;
                }

                OnPropertyChanged("Formula");
                OnPropertyChanged("HasFormula");
            }
        }

        public bool CanAssignFormula
        {
            get { return _canAssignFormula; }
            set { _canAssignFormula = value; }
        }

        public ParameterTypeInfo SelectedDataType
        {
            get { return _selectedDataType; }
            set
            {
                _selectedDataType = value;
                // Selecting a data type always re-derives the group, so a group chosen before this
                // point is replaced whenever a matching group exists.
                AssignGroupFromDataType();
                OnPropertyChanged("SelectedDataType");
            }
        }

        public MappingParameter SelectedMap
        {
            get { return _selectedMap; }
            set
            {
                _selectedMap = value;
                if (UpdateStates == UpdateStates.Existing)
                {
                    UpdateStates = UpdateStates.Modified;
                }
                OnPropertyChanged("SelectedMap");
            }
        }

        public ParametersStorge SelectedBinding
        {
            get { return _selectedBinding; }
            set
            {
                _selectedBinding = value;
                // value.Name is read before any null check, so assigning null throws. BindingName
                // is kept in step with the selected binding.
                BindingName = value.Name;
                if (UpdateStates == UpdateStates.Existing)
                {
                    UpdateStates = UpdateStates.Modified;
                }

                OnPropertyChanged("SelectedBinding");
                // ShardParameterGuid depends on the binding kind, so it is raised here to refresh
                // its binding.
                OnPropertyChanged("ShardParameterGuid");
            }
        }

        public string BindingName
        {
            get { return _bindingName; }
            set
            {
                _bindingName = value;
                OnPropertyChanged("BindingName");
            }
        }

        public string FamilyName { get; set; }

        public bool IgnoreParameter
        {
            get { return _ignoreParameter; }
            set { _ignoreParameter = value; }
        }

        #endregion

        #region Constructors

        public ParameterInfo()
        {
            // Every constructor runs the same default sequence in this order. Categories and the
            // full DataTypes list come first. Export group index 1, then map, group and discipline
            // index 0, follow. The discipline setter narrows DataTypes, so the final DataTypes[0]
            // picks the first type of the first discipline and derives the group again.
            Categories = CategoryInfo.CopyCategories(CategoryInfo.Create());
            DataTypes = ParameterTypeInfo.ParameterTypeInfos;
            SelectedExportGroup = ExportGroups[1];
            SelectedMap = Maps[0];
            SelectedGroup = Groups[0];
            SelectedDiscipline = Disciplines[0];
            SelectedDataType = DataTypes[0];
        }

        public ParameterInfo(Parameter parameter)
        {
            Categories = CategoryInfo.CopyCategories(CategoryInfo.Create());
            DataTypes = ParameterTypeInfo.ParameterTypeInfos;
            SelectedExportGroup = ExportGroups[1];
            SelectedMap = Maps[0];
            SelectedGroup = Groups[0];
            SelectedDiscipline = Disciplines[0];
            SelectedDataType = DataTypes[0];

            // SetInitialValues is called after the defaults, so whatever it assigns takes
            // precedence over them.
            SetInitialValues(parameter.Definition);
            // Id is stored from the element id's numeric value after the initial values are in
            // place.
            Id = parameter.Id.Value;
        }

        public ParameterInfo(Definition definition)
        {
            Categories = CategoryInfo.CopyCategories(CategoryInfo.Create());
            DataTypes = ParameterTypeInfo.ParameterTypeInfos;
            SelectedExportGroup = ExportGroups[1];
            SelectedMap = Maps[0];
            SelectedGroup = Groups[0];
            SelectedDiscipline = Disciplines[0];
            SelectedDataType = DataTypes[0];

            SetInitialValues(definition);
        }

        #endregion

        #region Public Methods

        internal void AssignGroupFromDataType()
        {
            if (SelectedDataType != null)
            {
                // The group is looked up in GroupInfo.GroupsInfo, not in the instance's Groups
                // list. The match is on the group value returned by GetGroup for the selected
                // type.
                var targetGroup = GroupInfo.GroupsInfo.FirstOrDefault(G =>
                {
                    return G.Value == SelectedDataType.Value.GetGroup();
                });

                // When no group matches, SelectedGroup is left as it was, and the state does not
                // change.
                if (targetGroup != null)
                {
                    SelectedGroup = targetGroup;
                }
            }

        }

        public object Clone()
        {
            // Initializer assignments run through the setters in the order written, so each one
            // can move UpdateStates. ToCreate is set partway through. ParameterModifiedName comes
            // last and sets the final state: ToCreate if it differs from ParameterName, otherwise
            // ToCreate or Existing. The selected items, Definition and ExportGroups are assigned
            // by reference, so the clone and the original refer to the same objects.
            var parameter = new ParameterInfo
            {
                ParameterName = ParameterName,
                ParameterGroupAction = ParameterGroupAction,
                SelectedMap = SelectedMap,
                SelectedDiscipline = SelectedDiscipline,
                SelectedDataType = SelectedDataType,
                SelectedGroup = SelectedGroup,
                Value = Value,
                IsChecked = IsChecked,
                Description = Description,
                Formula = Formula,
                EnableState = EnableState,
                IsFamilyParameter = IsFamilyParameter,
                IsSharedParameter = IsSharedParameter,
                IsProjectParameter = IsProjectParameter,
                UpdateStates = UpdateStates.ToCreate,
                Definition = Definition,
                ExportGroups = ExportGroups,
                SelectedExportGroup = SelectedExportGroup,
                ParameterModifiedName = ParameterModifiedName
            };
            if (string.Equals(parameter.ParameterName, parameter.ParameterModifiedName))
            {
                parameter.Guid = this.GetGuid();
            }

            // The original's checked categories are applied to the clone's own Categories list,
            // which comes from its constructor. Any difference from the clone's default checks is
            // copied over, and its AssignedCategories text is rebuilt.
            var categoryList = Categories.Where(x => x.IsChecked == true).ToList();

            parameter.CheckForCategoriesChanges(categoryList);

            return parameter;

        }

        public void CheckForCategoriesChanges(List<CategoryInfo> newCategories)
        {
            // Both sides are reduced to their Value names, sorted and joined with ", ", so the
            // order of the lists does not matter. Example: checked {Walls, Doors} and new {Doors,
            // Walls} both give "Doors, Walls", so nothing changes.
            var oldCategories = Categories.Where(x => x.IsChecked == true).ToList();
            var newSet = newCategories.OrderBy(x => x.Value).Select(x => x.Value).Join(", ");
            var oldSet = oldCategories.OrderBy(x => x.Value).Select(x => x.Value).Join(", ");

            if (oldSet != newSet)
            {
                // A changed set moves only an Existing parameter to Modified; other states are
                // kept.
                if (UpdateStates == UpdateStates.Existing)
                {
                    UpdateStates = UpdateStates.Modified;
                }
                // All checks are cleared first and then set again by name, so categories missing
                // from newCategories end up unchecked. Names that have no entry in Categories are
                // ignored.
                Categories.ForEach(x =>
                {
                    x.IsChecked = false;
                });
                foreach (var newCat in newCategories)
                {
                    var oldCategory = Categories.FirstOrDefault(G => G.Value == newCat.Value);
                    if (oldCategory != null)
                    {
                        oldCategory.IsChecked = true;
                    }
                }

                // The displayed text is rebuilt only when the set has changed.
                RefreshAssignedCategories();
            }
        }

        public string GetName(List<string> parameters)
        {
            // Tries suffixes " 001", " 002" and so on, returning the first name that is not in the
            // list. The match is exact and case-sensitive. D3 pads to three digits, so values past
            // 999 simply grow longer, for example "Beam 1000".
            for (var i = 1; i < int.MaxValue; i++)
            {
                var newName = $"{ParameterModifiedName} {i:D3}";
                var p = parameters.FirstOrDefault(G => G == newName);

                if (p == null)
                {
                    return newName;
                }
            }

            // Reached only if every counter value up to int.MaxValue is taken.
            return "";
        }

        internal static string GenerateUniqueName(List<ParameterInfo> projectParameters, List<ParameterInfo> sharedParameters,
            bool checkOnlyFirstSet)
        {
            // Project parameters are always checked. Shared parameters are added only when
            // checkOnlyFirstSet is false. Example: if "User_Param 001" already exists as a
            // ParameterModifiedName, the result is "User_Param 002".
            var existingParameters = new List<ParameterInfo>();
            existingParameters.AddRange(projectParameters);

            if (!checkOnlyFirstSet)
                existingParameters.AddRange(sharedParameters);

            for (var i = 1; i < int.MaxValue; i++)
            {
                var newName = $"User_Param {i:D3}";
                var p = existingParameters.FirstOrDefault(G => G.ParameterModifiedName == newName);

                if (p == null)
                {
                    return newName;
                }
            }

            return "";
        }

        public string GetDuplicateName(List<ParameterInfo> parameters)
        {
            // The loop has no upper bound; it returns the first "<name> Copy NN" that no parameter
            // in the list uses as its ParameterModifiedName. Example: with "Door Copy 01" taken,
            // "Door Copy 02" is returned.
            for (var i = 1; ; i++)
            {
                var newName = $"{ParameterModifiedName} Copy {i:D2}";
                var p = parameters.Any(G => G.ParameterModifiedName == newName);
                if (p == false)
                {
                    return newName;
                }
            }
        }

        internal void RefreshAssignedCategories()
        {
            // The checked categories are sorted by Value and joined with ", ", the same form that
            // CheckForCategoriesChanges compares.
            var categoryNames = Categories
                .Where(G => G.IsChecked == true)
                .OrderBy(G => G.Value)
                .Select(G => G.Value)
                ;

            AssignedCategories = categoryNames.Join(", ");

            // The backup is filled only while it is empty, so it keeps the first non-empty
            // assignment. If that first result is empty, a later call can still fill it.
            if (BackupAssignedCategories.IsNullOrEmpty())
            {
                BackupAssignedCategories = AssignedCategories;
            }
        }


        internal bool HasUnassignedCategories()
        {
            // True when the baseline lists a category that the current text no longer has.
            // Example: backup "Doors, Walls" with current "Walls" gives ["Doors"], so the result
            // is true. Adding new categories alone gives false.
            return SplitJoined(BackupAssignedCategories, AssignedCategories).Count > 0;
        }


        private static List<string> SplitJoined(string string1, string string2)
        {
            // With no baseline there is nothing that can have been removed, so an empty list is
            // returned, even if string2 has names.
            if (string1.IsNullOrEmpty())
            {
                return new List<string>();
            }

            // The first string is split on ", ", empty entries are dropped, and each name is
            // trimmed. Duplicates are kept, so a repeated missing name appears more than once.
            var sets =
            (
                from str in string1.Split(new[]
                { ", " }, StringSplitOptions.RemoveEmptyEntries)
                select str.Trim()
            ).ToList();

            // A hash set makes each membership test constant-time. An empty or null second string
            // gives an empty set, so every name from the first string is returned.
            var set2 = string2.IsNullOrEmpty() ?
                new HashSet<string>()
                : new HashSet<string>(
                string2.Split(new[]
                { ", " }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Trim()));

            return sets.Where(p => !set2.Contains(p)).ToList();
        }

        #endregion
    }
}
