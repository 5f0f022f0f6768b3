/*
 * Backs the dialog that edits the list of shared-parameter groups. The constructor fills
 * SharedGroups from the shared parameter file's groups and sets the owner window. The create,
 * delete and OK commands change that collection and write it back to those groups after each change.
 * Creating a group normalizes the typed name, rejects blank names and duplicates, inserts the
 * group, re-sorts and rebinds the list, clears the text and runs the onAddNewGroup callback.
 * Deleting removes the first selected group unless it is the last
 * one. OK adds any pending name, saves a de-duplicated list and closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ParaManager.Core.Models;
using Support;

namespace AlneNex.One.ParaManager.ViewModels;

public partial class GroupsSettingViewModel:ViewModelBase
{
    private IList selectedItems = new ArrayList();

    private string groupName;

    private ObservableCollection<DefinitionGroupInfo> sharedGroups;

    private readonly Action onAddNewGroup;

    public CommandBase OkCommand => new CommandBase(SaveGroups);

    public CommandBase CreateGroupCommand => new CommandBase(CreateGroup);

    public CommandBase DeleteGroupCommand => new CommandBase(DeleteGroup);

    public IList SelectedItems
    {
        get
        {
            return selectedItems;
        }
        set
        {
            selectedItems = value;
            OnPropertyChanged(GetSelectedItems, "SelectedItems");
        }
    }

    public string GroupName
    {
        get
        {
            return groupName;
        }
        set
        {
            // When the old and new values match, neither the field nor the notification changes.
            if (string.Equals(groupName, value))
            {
                return;
            }

            groupName = value;
            OnPropertyChanged(GetGroupName, "GroupName");
        }
    }
    public Action OnAddNewGroup => onAddNewGroup;

    public ObservableCollection<DefinitionGroupInfo> SharedGroups
    {
        get
        {
            return sharedGroups;
        }
        set
        {
            // Assigning the same instance raises no notification; a new instance does, also under
            // Abbreviations, the name the dialog's grid binds, which CreateGroup relies on when it
            // binds a freshly sorted collection.
            if (ReferenceEquals(sharedGroups, value))
            {
                return;
            }

            sharedGroups = value;
            OnPropertyChanged(GetSharedGroups, "SharedGroups");
            OnPropertyChanged(nameof(Abbreviations));
        }
    }

    public GroupsSettingViewModel(System.Windows.Window modelWindow, Action onAddNewGroup)
    {
        this.onAddNewGroup = onAddNewGroup;
        // The loaded groups are copied into an ObservableCollection so later adds and removes
        // notify the view.
        SharedGroups = new ObservableCollection<DefinitionGroupInfo>(PubVars.Groups);
        ownerWindow = modelWindow;
    }

    private void CreateGroup()
    {
        CreateGroupState state = new CreateGroupState();
        // Whitespace-only input shows the empty-name message and returns before the callback runs.
        if (string.IsNullOrWhiteSpace(GroupName))
        {
            bool emptyName = AlertService.ShowNoSelectionMessage(SharedInstance098.GetEmptyGroupNameMessage());
            return;
        }
        state.GroupName = GroupName.PrepareParameterName();
        // The name is checked again after normalization; an empty result adds nothing and shows no
        // message. Duplicates are detected with state.IsSameGroup.
        if (state.GroupName != "" && !SharedGroups.Any(state.IsSameGroup))
        {
            DefinitionGroupInfo definitionGroupInfo = new DefinitionGroupInfo();
            definitionGroupInfo.Name = state.GroupName;
            SharedGroups.Add(definitionGroupInfo);
            GroupName = "";
            List<DefinitionGroupInfo> sharedGroups = SharedGroups.ToList();
            // A sorted copy is wrapped in a new collection, so the new group appears in order
            // instead of at the end and the view is notified.
            sharedGroups.Sort(new DefinitionGroupComparer(true));
            SharedGroups = new ObservableCollection<DefinitionGroupInfo>(sharedGroups);
            // Saved after rebinding, so the stored order matches the sorted list.
            PubVars.Groups = (SharedGroups.ToList());
        }
        else
        {
            // Reached for an empty normalized name or a duplicate; only a duplicate confirmed by
            // IsExistingGroup shows a message.
            if (state.GroupName != "")
            {
                if (SharedGroups.Any(state.IsExistingGroup))
                {
                    bool num = AlertService.ShowNoSelectionMessage(SharedHolder081.GetGroupExistsMessage());
                }
            }
        }

        // Runs after a successful add and after a rejected duplicate, but not after the early
        // whitespace return.
        OnAddNewGroup?.Invoke();
    }

    public void DeleteGroup()
    {
        DeleteGroupState state = new DeleteGroupState();
        // With exactly one group left, deletion is refused, so this command cannot empty the list.
        if (SharedGroups.Count==1)
        {
            bool num = AlertService.ShowNoSelectionMessage(Holder0362.GetLastGroupMessage());
            return;
        }

        // Only item 0 is read, so with several groups selected only the first is deleted.
        object selectedItem = SelectedItems.Cast<object>().ElementAtOrDefault(0);
        state.GroupToDelete = selectedItem as DefinitionGroupInfo;
        // When the cast yields null, the method returns before saving.
        if (state.GroupToDelete == null)
        {
            return;
        }

        // The selection is matched back to a collection entry through IsGroupToDelete; if none
        // matches, nothing is removed but the list is still saved.
        DefinitionGroupInfo definitionGroupInfo = SharedGroups.FirstOrDefault(state.IsGroupToDelete);
        if (definitionGroupInfo != null)
        {
            bool v = SharedGroups.Remove(definitionGroupInfo);
        }

        PubVars.Groups = (SharedGroups.ToList());
    }

    private void SaveGroups()
    {
        // A name still typed when OK is pressed is added as CreateGroup would add it, but without
        // sorting, without the duplicate message and without the callback.
        if (!string.IsNullOrWhiteSpace(GroupName))
        {
            SaveGroupState state = new SaveGroupState();
            state.NewGroupName = GroupName.PrepareParameterName();
            if (state.NewGroupName != "")
            {
                if (!SharedGroups.Any(state.IsSameGroup))
                {
                    DefinitionGroupInfo definitionGroupInfo = new DefinitionGroupInfo();
                    definitionGroupInfo.Name = state.NewGroupName;
                    SharedGroups.Add(definitionGroupInfo);
                    GroupName = "";
                    PubVars.Groups = (SharedGroups.ToList());
                }
            }
        }
        // Saved again in every case; Distinct drops repeated entries using the element type's
        // equality.
        PubVars.Groups = ((from a in SharedGroups
select a).Distinct().ToList());
        // The window closes only after the final save.
        ownerWindow?.Close();
    }

    /// <summary>
    /// Used as the value source by the SelectedItems setter's change notification; the two getters
    /// below serve GroupName and SharedGroups the same way.
    /// </summary>
    private IList GetSelectedItems()
    {
        return selectedItems;
    }

    private string GetGroupName()
    {
        return groupName;
    }

    private ObservableCollection<DefinitionGroupInfo> GetSharedGroups()
    {
        return sharedGroups;
    }

    private sealed partial class CreateGroupState
    {
        public string GroupName;
    }

    private sealed partial class DeleteGroupState
    {
        public DefinitionGroupInfo GroupToDelete;
    }

    private sealed partial class SaveGroupState
    {
        public string NewGroupName;
    }
}
