/*
 * Enums for family and type rename errors, for handling files that already exist on export, for
 * the ways a new name is built, and for a row's update state.
 */
using System;

namespace AlneNex.One.FamilyReviser.Models
{
    public enum ErrorReasons
    {
        None,
        EmptyFamilyName,
        DuplicateFamilyName,
        EmptyTypeName,
        DuplicateTypeName
    }

    public enum ExistingFilesOptions
    {
        None,
        OverWrite,
        KeepBoth,
        Skip
    }

    public enum NameModificationWays
    {
        None,
        Replace,
        ForceReplace,
        Prefix,
        Suffix,
        UseNewValue
    }

    /// <summary>
    /// Only UpdateStates is marked serializable in this file.
    /// </summary>
    [Serializable]
    public enum UpdateStates
    {
        None,
        Modified,
        Updated,
        Error
    }
}
