/*
 * Editable model of a shared parameter definition that raises property-change notifications for
 * WPF bindings and tracks edits against a saved copy. CreateBackup stores that copy. After that,
 * each tracked setter compares its new value with the copy's and moves UpdateState between
 * Existing and Modified, while New and ToDuplicate are never changed by the setters. Reset copies
 * the tracked values back from the copy, so CreateBackup must run first. The static SharedGroups
 * list is shared by all instances and is used to resolve groups by Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;

using Autodesk.Revit.DB;

using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Properties;


using Support;

namespace AlneNex.One.ParaManager.Core.Models;

/// <summary>
/// DataClass For Shared Parameter Definition info
/// </summary>

public partial class SharedParameterInfo : ModelBase, ICloneable
{
    #region Fields
    #region PrivateFields
    private bool _isChecked;
    private string _name;
    private bool _isVisible = true;
    private bool _isUserModifiable = true;
    private string _description = "";
    private string _guid;
    private UpdateStates _updateState;
    private ParameterTypeInfo _parameterType;
    private DefinitionGroupInfo _sharedGroup;
    private bool _isWhenNoValue;
    /// <summary>
    /// Captures the static SharedGroups reference as it is when the instance is built; a later
    /// reassignment of SharedGroups is not seen here, and a null list stays null.
    /// </summary>
    private List<DefinitionGroupInfo> _sharedGroupsLst = SharedGroups;
    private string _dataCategory = "";
    /// <summary>
    /// Reference copy for change tracking; it is null until CreateBackup runs, and every tracked
    /// setter checks it before comparing.
    /// </summary>
    private SharedParameterInfo _backup;
    private AlneNex.One.ParaManager.Models.CategoryInfo _selectedCategory;
    private static List<DefinitionGroupInfo> _sharedGroups;
    #region PublicFields
    private List<ParameterTypeInfo> _parameterTypesLst = new List<ParameterTypeInfo>(Properties.Settings.Default.ParameterTypes.Cast<ParameterTypeInfo>());

    #endregion

    #endregion

    #region Constructors
    /// <summary>
    /// Basic Constructor Used To Deserialize
    /// </summary>
    public SharedParameterInfo()
    {
        // New definitions default to the String spec type; if the settings hold no such entry,
        // ParameterType stays null.
        ParameterType = ParameterTypesLst.FirstOrDefault(a => a.Key == SpecTypeId.String.Text);
        // Groups this instance's type list by Discipline and sorts it by Discipline then Name in
        // its default collection view, so a bound list shows the types grouped; the clone
        // constructor does not do this.
        ICollectionView dataView = CollectionViewSource.GetDefaultView(ParameterTypesLst);
        var groupDescription = new PropertyGroupDescription("Discipline");
        dataView.GroupDescriptions.Add(groupDescription);
        dataView.SortDescriptions.Add(new SortDescription("Discipline", ListSortDirection.Ascending));
        dataView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
    }

    /// <summary>
    /// Clone Constructor
    /// </summary>
    public SharedParameterInfo(SharedParameterInfo sharedParameterInfo, bool newGuid = true)
    {
        // _backup is null throughout this constructor, so the tracked setters only store values;
        // UpdateState is copied first so the SharedGroup setter below sees the source's state.
        UpdateState = sharedParameterInfo.UpdateState;
        SelectedCategory = sharedParameterInfo.SelectedCategory;
        Name = sharedParameterInfo.Name;
        IsVisible = sharedParameterInfo.IsVisible;
        IsHideWhenNoValue = sharedParameterInfo.IsHideWhenNoValue;
        Description = sharedParameterInfo.Description;
        ParameterType = sharedParameterInfo.ParameterType;
        // With newGuid true, the default, the copy gets a fresh GUID string; false keeps the
        // source GUID.
        Guid = newGuid ? System.Guid.NewGuid().ToString() : sharedParameterInfo.Guid;
        // Resolves the group by Id in the static list so the copy refers to that list's instance;
        // the source must have a SharedGroup and SharedGroups must be set, and when nothing
        // matches the group stays null.
        SharedGroup = SharedGroups.FirstOrDefault(a => a.Id == sharedParameterInfo.SharedGroup.Id);
        DataCategory = sharedParameterInfo.DataCategory;
    }
    #endregion
    #endregion

    #region Properties

    #region PublicProperties
    public static List<DefinitionGroupInfo> SharedGroups
    {
        get => _sharedGroups;
        set => _sharedGroups = value;
    }
    /// <summary>
    /// The "Parameter when no Value" boolean variable of the Parameter
    /// </summary>
    [XmlIgnoreAttribute()]
    public bool IsHideWhenNoValue
    {
        get => _isWhenNoValue;
        set
        {
            if (_isWhenNoValue == value)
                return;
            _isWhenNoValue = value;

            if (_backup != null)
                this.EnableDisableState(_isWhenNoValue, _backup.IsHideWhenNoValue);

            OnPropertyChanged(nameof(IsHideWhenNoValue));
        }
    }
    /// <summary>
    /// The update state of the Parameter
    /// </summary>
    [XmlIgnoreAttribute()]
    public UpdateStates UpdateState
    {
        get => _updateState;
        set
        {
            // There is no equality guard, so every assignment notifies, including the state
            // changes made by EnableDisableState.
            _updateState = value;
            OnPropertyChanged(nameof(UpdateState));
        }
    }

    /// <summary>
    /// The checked boolean variable of the Parameter
    /// </summary>
    [XmlIgnoreAttribute()]
    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            _isChecked = value;
            OnPropertyChanged(nameof(IsChecked));
        }
    }
    [XmlIgnoreAttribute()]
    public List<DefinitionGroupInfo> SharedGroupsLst
    {
        get => _sharedGroupsLst;
        set
        {
            if (_sharedGroupsLst == value)
                return;
            _sharedGroupsLst = value;
            OnPropertyChanged(nameof(SharedGroupsLst));
        }
    }
    [XmlIgnoreAttribute()]
    public List<ParameterTypeInfo> ParameterTypesLst
    {
        get => _parameterTypesLst;
        set => _parameterTypesLst = value;
    }
    [XmlIgnoreAttribute()]
    public string Name
    {
        get => _name;
        set
        {
            if (_name == value)
                return;
            _name = value;

            if (_backup != null)
                this.EnableDisableState(_name, _backup.Name);

            OnPropertyChanged(nameof(Name));
        }
    }
    [XmlIgnoreAttribute()]
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value)
                return;
            _isVisible = value;

            if (_backup != null)
                this.EnableDisableState(_isVisible, _backup.IsVisible);

            OnPropertyChanged(nameof(IsVisible));
        }
    }
    [XmlIgnoreAttribute()]
    public bool IsUserModifiable
    {
        get => _isUserModifiable;
        set
        {
            if (_isUserModifiable == value)
                return;
            _isUserModifiable = value;

            if (_backup != null)
                this.EnableDisableState(_isUserModifiable, _backup.IsUserModifiable);

            OnPropertyChanged(nameof(IsUserModifiable));
        }
    }
    [XmlIgnoreAttribute()]
    public string Description
    {
        get => _description;
        set
        {
            _description = value;

            if (_backup != null)
                this.EnableDisableState(_description, _backup.Description);

            OnPropertyChanged(nameof(Description));
        }
    }
    [XmlIgnoreAttribute()]
    public string Guid
    {
        get => _guid;
        set
        {
            if (_guid == value)
                return;
            _guid = value;

            if (_backup != null)
                this.EnableDisableState(_guid, _backup.Guid);

            OnPropertyChanged(nameof(Guid));
        }
    }
    [XmlIgnoreAttribute()]

    public ParameterTypeInfo ParameterType
    {
        get => _parameterType;
        set
        {
            if (_parameterType == value)
                return;
            _parameterType = value;

            // Compares by the Key's TypeId string, so once a backup exists both the new type and
            // the backup's type must be non-null.
            if (_backup != null)
                this.EnableDisableState(_parameterType.Key.TypeId, _backup.ParameterType.Key.TypeId);

            OnPropertyChanged(nameof(ParameterType));
        }
    }
    [XmlIgnoreAttribute()]
    public string DataCategory
    {
        get => _dataCategory;
        set
        {
            _dataCategory = value;

            if (_backup != null)
            {
                // Null and empty count as the same value: when both sides are empty, the setter
                // returns before the state check and without notifying.
                if (string.IsNullOrEmpty(_dataCategory) && string.IsNullOrEmpty(_backup._dataCategory))
                    return;
                this.EnableDisableState(_dataCategory, _backup._dataCategory);
            }

            OnPropertyChanged(nameof(DataCategory));
        }
    }
    [XmlIgnoreAttribute()]
    public DefinitionGroupInfo SharedGroup
    {
        get => _sharedGroup;
        set
        {
            if (_sharedGroup == value)
                return;
            _sharedGroup = value;
            if (_sharedGroup != null && _backup != null)
            {
                this.EnableDisableState(_sharedGroup.Id, _backup.SharedGroup.Id);
            }
            else if (UpdateState != UpdateStates.New && UpdateState != UpdateStates.ToDuplicate)
            {
                UpdateState = UpdateStates.Modified;
            }

            OnPropertyChanged(nameof(SharedGroup));
        }
    }
    public AlneNex.One.ParaManager.Models.CategoryInfo SelectedCategory
    {
        get => _selectedCategory;
        set
        {
            _selectedCategory = value;
            if (_backup != null)
            {
                // A missing category falls back to TextValueHolder.Text for the emptiness test; if
                // both sides count as empty, the setter returns without a state check or
                // notification.
                if (string.IsNullOrEmpty(_selectedCategory?.Name ?? TextValueHolder.Text) && string.IsNullOrEmpty(_backup._selectedCategory?.Name ?? TextValueHolder.Text))
                    return;
                this.EnableDisableState(_selectedCategory?.Name, _backup._selectedCategory?.Name);
            }
            OnPropertyChanged(nameof(SelectedCategory));
        }
    }

    public List<string> YesNoList
    {
        get
        {
            var yesNo = new List<string>();
            yesNo.Add(ConstantsData.Yes());
            yesNo.Add(ConstantsData.No());
            return yesNo;
        }
    }
    #endregion
    #endregion

    #region Methods

    /// <summary>
    /// Stores the result of Clone(false) as the comparison copy; calling it again moves the
    /// reference point, so later edits are measured against the state at that call.
    /// </summary>
    public void CreateBackup() => _backup = new SharedParameterInfo(this, false);
    /// <summary>
    /// Returns Name, a space and the first three-digit counter not in parameters; with Name "Wall"
    /// and a list holding "Wall 001", the result is "Wall 002". Counters past 999 print with more
    /// digits.
    /// </summary>
    public string GetName(List<string> parameters)
    {
        for (var i = 1; i < int.MaxValue; i++)
        {
            var retValue = Name + " " + i.ToString("D3");
            if (parameters.FirstOrDefault(a => a == retValue) is null)
                return retValue;
        }
        return "";
    }
    public void Reset()
    {
        // Values go back through their setters, which notify bindings. The final block sets
        // Existing unless the state is New or ToDuplicate, because setters that hit their equality
        // guard do not update the state.
        Name = _backup.Name;
        Description = _backup.Description;
        IsUserModifiable = _backup.IsUserModifiable;
        IsVisible = _backup.IsVisible;
        IsHideWhenNoValue = _backup.IsHideWhenNoValue;
        ParameterType = _backup.ParameterType;
        SharedGroup = SharedGroups.FirstOrDefault(IsBackupGroup);
        DataCategory = _backup.DataCategory;
        SelectedCategory = _backup.SelectedCategory;
        Guid = _backup.Guid;
        IsChecked = _backup.IsChecked;
        if (UpdateState != UpdateStates.New)
            if (UpdateState != UpdateStates.ToDuplicate)
                UpdateState = UpdateStates.Existing;
    }
    /// <summary>
    /// New and ToDuplicate are left alone; otherwise equal values give Existing and different ones
    /// Modified. Only the pair passed is compared, so reverting one field gives Existing even if
    /// another field still differs from the backup.
    /// </summary>
    private void EnableDisableState<G>(G a, G b) where G : IEquatable<G>
    {
        if (UpdateState != UpdateStates.New)
            if (UpdateState != UpdateStates.ToDuplicate)
                if (!Equals(a, b))
                    UpdateState = UpdateStates.Modified;
                else
                    UpdateState = UpdateStates.Existing;
    }
    public object Clone() => new SharedParameterInfo(this, true);
    private bool IsBackupGroup(DefinitionGroupInfo group) => group.Id == _backup.SharedGroup.Id;
    #endregion
}
