/*
 * Finds the groups that hold given elements and, after asking the user once, ungroups them so
 * their members can be edited. GetElementsByGroup maps each group to its non-group members, and
 * GetGroupsContainsElements fills EditGroupIds with the groups that share a member with the target
 * list. GetGroupOption shows the GroupOption dialog the first time it is called and stores the
 * choice in SkipGroup. UnGroupElements(Document) then ungroups every id in EditGroupIds unless the
 * user chose to skip. IsEditable separately reports whether a parameter is in the fixed id list or
 * varies across groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace AlneNex.One.Revit.GroupHelper
{
    public class GroupHandler
    {
        #region Private Fields

        /// <summary>
        /// Passed to the dialog's ShowDialog each time the user is asked.
        /// </summary>
        private readonly Window _window;
        private bool _skipGroup;
        /// <summary>
        /// Starts true so that the first GetGroupOption call shows the dialog; it is cleared once
        /// the user confirms.
        /// </summary>
        private bool _showGroupOption = true;
        /// <summary>
        /// Ids of the groups to ungroup. GetGroupsContainsElements rebuilds it on every call.
        /// </summary>
        private List<long> _editGroupIds;
        private List<long> _elementsIds;
        private List<long> _editableParameterIds;

        #endregion

        #region Constructor

        public GroupHandler(Window window)
        {
            _window = window;
            EditGroupIds = new List<long>();
            ElementsIds = new List<long>();
            // Fills EditableParameterIds here, so IsEditable can be called right after
            // construction.
            GetInstanceParameter();
        }

        #endregion

        #region Public Properties

        public bool SkipGroup
        {
            get => _skipGroup;
            set => _skipGroup = value;
        }

        public bool ShowGroupOption
        {
            get => _showGroupOption;
            set => _showGroupOption = value;
        }

        public List<long> EditGroupIds
        {
            get => _editGroupIds;
            set => _editGroupIds = value;
        }

        public List<long> ElementsIds
        {
            get => _elementsIds;
            set => _elementsIds = value;
        }

        public List<long> EditableParameterIds
        {
            get => _editableParameterIds;
            set => _editableParameterIds = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the editable parameter ids.
        /// </summary>
        public void GetInstanceParameter()
        {
            // These parameter id values count as editable whatever their definition says.
            EditableParameterIds = new List<long>
            {
                -1001203,
                -1012100,
                -1012101
            };
        }

        /// <summary>
        /// Checks parameter editable or not.
        /// </summary>
        /// <param name="parameter">The parameter</param>
        /// <returns>Returns editable or not.</returns>
        public bool IsEditable(Parameter parameter)
        {
            // The fixed id list is checked first, so listed ids return true without reading the
            // definition.
            if (EditableParameterIds.Contains(parameter.Id.Value)) return true;

            try
            {
                // Only internal definitions expose VariesAcrossGroups; any other definition type
                // returns false.
                var definition = parameter.Definition as InternalDefinition;

                if (definition == null) return false;

                // The result is true only when the parameter varies across groups. Any exception
                // is swallowed, and the method then falls through to false.
                if (definition.VariesAcrossGroups)
                    return true;
            }
            catch (Exception)
            {
                // no-op
            }

            return false;
        }

        /// <summary>
        /// Displays a dialog box to get User decision for grouped elements.
        /// </summary>
        /// <returns>Returns user decision.</returns>
        public bool GetGroupOption()
        {
            if (ShowGroupOption)
            {
                // Reset before the dialog so that a cancel leaves SkipGroup false.
                SkipGroup = false;

                GroupOption groupOption = new GroupOption();

                groupOption.ShowDialog(_window);

                bool? result = groupOption.result;

                // The result is only true after OK. On cancel the method returns false and leaves
                // ShowGroupOption set, so the next call asks again.
                if (result == true)
                    SkipGroup = groupOption.SkipGroup;
                else
                    return false;

                // After a confirmed choice, later calls return true without showing the dialog and
                // keep the stored SkipGroup.
                ShowGroupOption = false;
            }

            return true;
        }

        /// <summary>
        /// Ungroups all the elements.
        /// </summary>
        /// <param name="document">The document</param>
        public void UnGroupElements(Document document)
        {
            // This changes the model, so it must run inside an open Revit transaction.
            if (!SkipGroup)
                UnGroupElements(document, EditGroupIds);
        }

        /// <summary>
        /// Ungroups given Groups
        /// </summary>
        /// <param name="document">The Document</param>
        /// <param name="groupIds">The Group ids</param>
        public void UnGroupElements(Document document, List<long> groupIds)
        {
            foreach (int groupId in groupIds)
            {
                Group group = document.GetElement(new ElementId(groupId)) as Group;

                // A group already ungrouped earlier in this pass no longer exists.
                if (group == null) continue;

                // A group nested in another group has a non-invalid GroupId. The enclosing group
                // is ungrouped first, recursing up the chain, before this group's own members are
                // released.
                if (group.GroupId != AlneNex.One.Revit.Extensions.Constants
                        .InvalidElementId)
                    UnGroupElements(document, new List<long> { group.GroupId.Value });

                group.UngroupMembers();
            }
        }

        /// <summary>
        /// Gets the Group which contains the ElementIds
        /// </summary>
        /// <param name="elementsByGroup">The Elements By Groups</param>
        /// <param name="wallElements">The Element Ids list to search</param>
        public void GetGroupsContainsElements(Dictionary<long, List<long>> elementsByGroup, List<long> wallElements)
        {
            // Cleared first so that each call reflects only the current dictionary and element
            // list.
            EditGroupIds.Clear();

            foreach (KeyValuePair<long, List<long>> dic in elementsByGroup)
            {
                List<long> id = dic.Value;

                // A group is selected when at least one of its members appears in wallElements;
                // for example, members {10, 11} and wallElements {11} selects the group.
                if (id.Any(wallElements.Contains))
                    EditGroupIds.Add(dic.Key);
            }
        }

        /// <summary>
        /// Gets the elements by Group
        /// </summary>
        /// <param name="doc">The document</param>
        public static Dictionary<long, List<long>> GetElementsByGroup(Document doc)
        {
            Dictionary<long, List<long>> elementsByGroup = new Dictionary<long, List<long>>();

            List<Group> groups = new FilteredElementCollector(doc)
                .OfClass(typeof(Group)).ToElements().Cast<Group>().ToList();

            Dictionary<long, List<Group>> groupsById = groups
                .GroupBy(e => e.GetTypeId().Value).ToDictionary(e => e.Key, e => e.ToList());

            foreach (KeyValuePair<long, List<Group>> pair in groupsById)
            {
                // Group types with only one placed instance are skipped, so only groups that have
                // copies end up in the map.
                if (pair.Value.Count == 1) continue;

                foreach (Group group in pair.Value)
                {
                    IList<ElementId> elementsIdsInGroup = group.GetMemberIds();
                    List<long> elements = new List<long>();

                    // Nested groups are left out of the member list, so only plain elements are
                    // recorded.
                    foreach (ElementId eid in elementsIdsInGroup)
                        if (doc.GetElement(eid) is not Group)
                            elements.Add(eid.Value);
                    // Groups whose members are all nested groups get no entry.
                    if (elements.Count > 0)
                        elementsByGroup.Add(group.Id.Value, elements);
                }
            }
            return elementsByGroup;
        }

        #endregion
    }
}
