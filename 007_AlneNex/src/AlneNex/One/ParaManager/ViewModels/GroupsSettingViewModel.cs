/*
 * Backs the dialog that edits the list of shared-parameter groups. The constructor fills
 * SharedGroups from DefinitionGroupSource and sets the owner window. The create, delete and OK
 * commands change that collection and write it with DefinitionGroupStore.Save after each change.
 * Creating a group normalizes the typed name, rejects blank names and duplicates, inserts the
 * group, re-sorts and rebinds the list, clears the text and passes the onAddNewGroup callback to
 * StaticHolder3312.InvokeAction. Deleting removes the first selected group unless it is the last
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

    public CommandBase OkCommand => InstanceHolder3944.CreateCommand(SaveGroups, WindowPredicateHolder.CanExecute);

    public CommandBase CreateGroupCommand => InstanceHolder3944.CreateCommand(CreateGroup, WindowPredicateHolder.CanExecute); 

    public CommandBase DeleteGroupCommand => InstanceHolder3944.CreateCommand(DeleteGroup, WindowPredicateHolder.CanExecute);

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
            // When Singleton258.IsPropertyNamed reports the old and new values as matching,
            // neither the field nor the notification changes.
            if (Singleton258.IsPropertyNamed(groupName, value))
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
            // Assigning the same instance raises no notification; a new instance does, which
            // CreateGroup relies on when it binds a freshly sorted collection.
            if (ReferenceEquals(sharedGroups, value))
            {
                return;
            }

            sharedGroups = value;
            OnPropertyChanged(GetSharedGroups, "SharedGroups");
        }
    }

    public GroupsSettingViewModel(System.Windows.Window modelWindow, Action onAddNewGroup)
    {
        this.onAddNewGroup = onAddNewGroup;
        // The loaded groups are copied into an ObservableCollection so later adds and removes
        // notify the view.
        ViewModelCollectionBinder.SetSharedGroups(this, new ObservableCollection<DefinitionGroupInfo>(DefinitionGroupSource.LoadGroups()));
        HollowPrism.SetWindowOwner(this, modelWindow);
    }

    private void CreateGroup()
    {
        CreateGroupState state = new CreateGroupState();
        // Whitespace-only input shows the empty-name message and returns before the callback runs.
        if (Singleton107.IsNullOrWhiteSpace(Holder1594.GetGroupName(this)))
        {
            bool emptyName = AlertService.ShowNoSelectionMessage(SharedInstance098.GetEmptyGroupNameMessage());
            return;
        }
        state.GroupName = GroupNameNormalizer.Normalize(Holder1594.GetGroupName(this));
        // The name is checked again after normalization; an empty result adds nothing and shows no
        // message. Duplicates are detected with state.IsSameGroup.
        if (SingletonHolder0274.NotEquals(state.GroupName, "") && !SharedGroupsAccessor.GetSharedGroups(this).Any(state.IsSameGroup))
        {
            DefinitionGroupInfo definitionGroupInfo = StaticHolder021.CreateGroup();
            InstanceHolder2623.SetName(definitionGroupInfo, state.GroupName);
            InstanceHolder2104.Add(SharedGroupsAccessor.GetSharedGroups(this), definitionGroupInfo);
            StaticHolder371.SetGroupName(this, "");
            List<DefinitionGroupInfo> sharedGroups = GroupListConverter.ToList(SharedGroupsAccessor.GetSharedGroups(this));
            // A sorted copy is wrapped in a new collection, so the new group appears in order
            // instead of at the end and the view is notified.
            StaticHolder1882.Sort(sharedGroups, new DefinitionGroupComparer(true));
            ViewModelCollectionBinder.SetSharedGroups(this, InstanceHolder3422.ToObservableCollection(sharedGroups));
            // Saved after rebinding, so the stored order matches the sorted list.
            DefinitionGroupStore.Save(SharedGroupsAccessor.GetSharedGroups(this).ToList());
        }
        else
        {
            // Reached for an empty normalized name or a duplicate; only a duplicate confirmed by
            // IsExistingGroup shows a message.
            if (SingletonHolder0274.NotEquals(state.GroupName, ""))
            {
                if (SharedGroupsAccessor.GetSharedGroups(this).Any(state.IsExistingGroup))
                {
                    bool num = AlertService.ShowNoSelectionMessage(SharedHolder081.GetGroupExistsMessage());
                }
            }
        }

        // Runs after a successful add and after a rejected duplicate, but not after the early
        // whitespace return.
        StaticHolder3312.InvokeAction(SharedInstanceHolder341.GetOnAddNewGroup(this));
    }

    public void DeleteGroup()
    {
        DeleteGroupState state = new DeleteGroupState();
        // With exactly one group left, deletion is refused, so this command cannot empty the list.
        if (CedarPrism.Count(SharedGroupsAccessor.GetSharedGroups(this))==1)
        {
            bool num = AlertService.ShowNoSelectionMessage(Holder0362.GetLastGroupMessage());
            return;
        }

        // Only item 0 is read, so with several groups selected only the first is deleted.
        object selectedItem = ListItemAccessor.GetItem(Singleton172.GetSelectedItems(this), 0);
        state.GroupToDelete = DefinitionGroupCaster.Cast(selectedItem);
        // When the cast yields null, the method returns before saving.
        if (state.GroupToDelete == null)
        {
            return;
        }

        // The selection is matched back to a collection entry through IsGroupToDelete; if none
        // matches, nothing is removed but the list is still saved.
        DefinitionGroupInfo definitionGroupInfo = SharedGroupsAccessor.GetSharedGroups(this).FirstOrDefault(state.IsGroupToDelete);
        if (definitionGroupInfo != null)
        {
            bool v = InstanceHolder053.Remove(SharedGroupsAccessor.GetSharedGroups(this), definitionGroupInfo);
        }

        DefinitionGroupStore.Save(SharedGroupsAccessor.GetSharedGroups(this).ToList());
    }

    private void SaveGroups()
    {
        // A name still typed when OK is pressed is added as CreateGroup would add it, but without
        // sorting, without the duplicate message and without the callback.
        if (!Singleton107.IsNullOrWhiteSpace(Holder1594.GetGroupName(this)))
        {
            SaveGroupState state = new SaveGroupState();
            state.NewGroupName = GroupNameNormalizer.Normalize(Holder1594.GetGroupName(this));
            if (SingletonHolder0274.NotEquals(state.NewGroupName, ""))
            {
                if (!SharedGroupsAccessor.GetSharedGroups(this).Any(state.IsSameGroup))
                {
                    DefinitionGroupInfo definitionGroupInfo = StaticHolder021.CreateGroup();
                    InstanceHolder2623.SetName(definitionGroupInfo, state.NewGroupName);
                    InstanceHolder2104.Add(SharedGroupsAccessor.GetSharedGroups(this), definitionGroupInfo);
                    StaticHolder371.SetGroupName(this, "");
                    DefinitionGroupStore.Save(SharedGroupsAccessor.GetSharedGroups(this).ToList());
                }
            }
        }
        // Saved again in every case; Distinct drops repeated entries using the element type's
        // equality.
        DefinitionGroupStore.Save((from a in SharedGroupsAccessor.GetSharedGroups(this)
select a).Distinct().ToList());
        // The window closes only after the final save.
        InstanceHolder378.Close(WindowFinder.FindWindow(this));
    }

    /// <summary>
    /// Used as the value source by the SelectedItems setter's change notification; the two getters
    /// below serve GroupName and SharedGroups the same way.
    /// </summary>
    private IList GetSelectedItems()
    {
        return Singleton172.GetSelectedItems(this);
    }

    private string GetGroupName()
    {
        return Holder1594.GetGroupName(this);
    }

    private ObservableCollection<DefinitionGroupInfo> GetSharedGroups()
    {
        return SharedGroupsAccessor.GetSharedGroups(this);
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
