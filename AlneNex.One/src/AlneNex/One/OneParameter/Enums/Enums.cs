/*
 * Enums for the parameter editing tool: command identifiers, model or view scope, parameter
 * source, replace and search options, parameter origin and value kind.
 */
using System.ComponentModel.DataAnnotations;

namespace AlneNex.One.OneParameter.Enums
{
    public enum CommandName
    {
        ClearParameter = 1,
        ApplyParameterChanges = 2,
        ReplaceParameter = 3,
        AddPrefix = 4,
        /// <summary>
        /// AddSuffix is 7, after FindParameter's 6, so the values do not follow declaration order;
        /// any code that uses these numbers must use them exactly as written.
        /// </summary>
        AddSuffix = 7,
        Refresh = 5,
        FindParameter = 6
    }

    public enum Mode
    {
        WholeModel,
        ActiveView
    }

    /// <summary>
    /// Values start at 1, and the DataAnnotations display names match the member names.
    /// </summary>
    public enum ParameterSource
    {
        [Display(Name = "Instance")]
        Instance = 1,

        [Display(Name = "Type")]
        Type = 2,

        [Display(Name = "All")]
        All = 3
    }

    public enum ReplaceOption
    {
        EntireValue,
        MatchingValue
    }

    public enum SearchOption
    {
        Contains,
        Match,
        Empty,
        NotEmpty
    }

    public enum Source
    {
        BuiltIn,
        Family,
        Project,
        SharedFamily,
        SharedProject
    }

    public enum ValueType
    {
        String,
        Number
    }
}
