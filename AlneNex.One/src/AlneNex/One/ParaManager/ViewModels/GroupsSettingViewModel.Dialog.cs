/*
 * The rest of GroupsSettingViewModel: its dialog's window (which the OK command closes), the group list under the name the dialog binds, the name typed in the dialog, the
 * name comparisons of its create, save and delete steps, and the messages it shows (hidden texts
 * read through holders, which give their own names). Written from the view model and its dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using AlneNex.One.ParaManager.Core.Models;

namespace AlneNex.One.ParaManager.ViewModels;

public partial class GroupsSettingViewModel
{
    private Window ownerWindow;
    private bool isNewGroupVisible;

    /// <summary>The groups, as the dialog's grid binds them.</summary>
    public ObservableCollection<DefinitionGroupInfo> Abbreviations => SharedGroups;

    public bool IsNewGroupVisible
    {
        get => isNewGroupVisible;
        set
        {
            isNewGroupVisible = value;
            OnPropertyChanged(nameof(IsNewGroupVisible));
        }
    }

    /// <summary>Takes the name typed in the dialog; a new group can be made once it is not blank.</summary>
    public void UpdateBtnNewGroupVisibility(string text)
    {
        GroupName = text;
        IsNewGroupVisible = !string.IsNullOrWhiteSpace(text);
    }

    private static bool IsSameName(DefinitionGroupInfo group, string name) =>
        string.Equals(group?.Name?.Trim(), name, StringComparison.OrdinalIgnoreCase);

    private sealed partial class CreateGroupState
    {
        public bool IsSameGroup(DefinitionGroupInfo group) => IsSameName(group, GroupName);

        public bool IsExistingGroup(DefinitionGroupInfo group) => IsSameName(group, GroupName);
    }

    private sealed partial class SaveGroupState
    {
        public bool IsSameGroup(DefinitionGroupInfo group) => IsSameName(group, NewGroupName);
    }

    private sealed partial class DeleteGroupState
    {
        public bool IsGroupToDelete(DefinitionGroupInfo group) => ReferenceEquals(group, GroupToDelete) || (group.Id == GroupToDelete.Id && group.Name == GroupToDelete.Name);
    }
}

internal static class SharedInstance098
{
    internal static string GetEmptyGroupNameMessage() => nameof(GetEmptyGroupNameMessage);
}

internal static class SharedHolder081
{
    internal static string GetGroupExistsMessage() => nameof(GetGroupExistsMessage);
}

internal static class Holder0362
{
    internal static string GetLastGroupMessage() => nameof(GetLastGroupMessage);
}
