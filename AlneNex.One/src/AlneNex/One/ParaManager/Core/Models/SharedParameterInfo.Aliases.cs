/*
 * The rest of SharedParameterInfo: the names under which the shared parameter file import and
 * export and the shared parameter editor read and write an entry's values (group, type, category,
 * state), and the categories of a family type entry. Where a name repeats a value this class holds,
 * the member hands on to it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.Core.Models;

public partial class SharedParameterInfo
{
    public DefinitionGroupInfo DefinitionGroup
    {
        get => SharedGroup;
        set => SharedGroup = value;
    }

    public ParameterTypeInfo Type
    {
        get => ParameterType;
        set => ParameterType = value;
    }

    public List<ParameterTypeInfo> ParameterTypes => ParameterTypesLst;

    public CategoryInfo Category
    {
        get => SelectedCategory;
        set => SelectedCategory = value;
    }

    public string CategorySelectedName => SelectedCategory?.Name;

    /// <summary>The categories a family type entry's category is picked from.</summary>
    public List<CategoryInfo> Categories { get; set; } = new List<CategoryInfo>();

    /// <summary>Set for an entry read from a file: it then exists there.</summary>
    public bool IsExisting
    {
        get => UpdateState == UpdateStates.Existing;
        set
        {
            if (value)
            {
                UpdateState = UpdateStates.Existing;
            }
        }
    }

    /// <summary>Takes the entry as read from its file: later edits are compared with it.</summary>
    public void SetBind() => CreateBackup();

    public UpdateStates Update
    {
        get => UpdateState;
        set => UpdateState = value;
    }

    public string ParameterName
    {
        get => Name;
        set => Name = value;
    }

    public string CustomGUID
    {
        get => Guid;
        set => Guid = value;
    }

    /// <summary>The tick the editor's batch actions and export act on.</summary>
    public bool IsHighlighted
    {
        get => IsChecked;
        set => IsChecked = value;
    }

    public DefinitionGroupInfo SharedParameterGroup
    {
        get => SharedGroup;
        set => SharedGroup = value;
    }

    public List<DefinitionGroupInfo> Groups
    {
        get => SharedGroupsLst;
        set => SharedGroupsLst = value;
    }

    public bool VisibleInUI
    {
        get => IsVisible;
        set => IsVisible = value;
    }

    public bool HideWhenNoValue
    {
        get => IsHideWhenNoValue;
        set => IsHideWhenNoValue = value;
    }

    /// <summary>The entry's name with its category, as the editor labels a family type entry.</summary>
    public string Key { get; set; }

    /// <summary>
    /// The category of a family type entry as built-in categories: the first one given becomes the
    /// entry's category, which the export writes.
    /// </summary>
    public IEnumerable<BuiltInCategory> BuiltInCategoriesTypes
    {
        get => SelectedCategory == null ? null : new List<BuiltInCategory> { SelectedCategory.BuiltInCategory };
        set
        {
            var category = value?.Cast<BuiltInCategory?>().FirstOrDefault();
            SelectedCategory = category == null
                ? null
                : Support.SessionState.FamilyTypeParamCategories?.FirstOrDefault(c => c.BuiltInCategory == category.Value)
                  ?? new CategoryInfo { Name = LabelUtils.GetLabelFor(category.Value), BuiltInCategory = category.Value, Id = (long)category.Value };
        }
    }
}
