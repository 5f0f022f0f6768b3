/*
 * Turns a selected element into the elements to act on, according to a GroupSelectionMode.
 * Non-groups and KeepGroup give the element itself, ExpandMembers gives a group's direct members,
 * and ExpandMembersRecursive descends through nested groups to their non-group members. The
 * expansion helpers are iterators, so document lookups happen only when the result is enumerated,
 * while the null checks in ExpandByGroupMode run at once.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Enums;

namespace AlneNex.One.Revit.Extensions;

    public static class GroupExtensions
    {
        public static IEnumerable<Element> ExpandByGroupMode(
            this Element element,
            Document document,
            GroupSelectionMode mode)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (element == null) throw new ArgumentNullException(nameof(element));

            // Any non-group element comes back as is, whatever the mode.
            if (element is not Group group)
                return [element];

            // Undefined mode values fall back to the element itself.
            return mode switch
            {
                GroupSelectionMode.KeepGroup => [element],

                GroupSelectionMode.ExpandMembers => ExpandOneLevel(group, document),

                GroupSelectionMode.ExpandMembersRecursive => ExpandMembersRecursive(group, document),

                _ => [element]
            };
        }

        /// <summary>
        /// Direct members only: nested groups are yielded as groups, and ids the document cannot
        /// resolve are skipped.
        /// </summary>
        private static IEnumerable<Element> ExpandOneLevel(Group group, Document document)
        {
            foreach (var id in group.GetMemberIds())
            {
                var child = document.GetElement(id);
                if (child != null)
                    yield return child;
            }
        }
        public static IEnumerable<Element> ExpandMembersRecursive(this Group group, Document document)
        {
            foreach (var id in group.GetMemberIds())
            {
                var child = document.GetElement(id);
                if (child == null)
                    continue;

                // Nested groups are never yielded; they are replaced by their own members, to any
                // depth.
                if (child is Group childGroup)
                {
                    foreach (var nested in ExpandMembersRecursive(childGroup, document))
                        yield return nested;
                }
                else
                {
                    yield return child;
                }
            }
        }
    }
