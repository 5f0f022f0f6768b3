/*
 * What a selected group stands for: the group itself, its direct members, or all its non-group
 * members at any depth.
 */
namespace AlneNex.One.Revit.Enums;

public enum GroupSelectionMode
{
    KeepGroup,
    ExpandMembers,
    ExpandMembersRecursive
}
