/*
 * Profile kind of the sheet manager, and the default profile each side starts with.
 */
using System;

namespace AlneNex.One.SheetGen.Models;

[Serializable]
public class SGProfile : Profile
{
    public const string DefaultProfileName = "Default";

    public bool IncludeNestedFamilies { get; set; }

    public bool GroupByFolder { get; set; }

    public bool AddImages { get; set; }

    /// <summary>
    /// The built-in profile that sits first in the list: a view manager profile for the view
    /// manager side, else a sheet manager one.
    /// </summary>
    public static Profile CreateDefaultProfile(bool isVM)
    {
        Profile profile = isVM ? new VMProfile() : new SGProfile();
        profile.Name = DefaultProfileName;
        return profile;
    }
}
