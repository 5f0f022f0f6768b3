/*
 * The Filter tab's saved-selection profile being loaded or saved (written from the main window's
 * calls): the template the tab works from, the scope, parameter, condition, value and categories
 * written into it, and its text for the profile bar.
 */
using System.Collections.Generic;

namespace AlneNex.One.OneFilter
{
    internal static class SelectionProfile
    {
        internal static TemPlateInfo Current { get; set; } = new TemPlateInfo();

        internal static void Load(TemPlateInfo templateInfo) => Current = templateInfo;

        internal static void SaveScopeData(TemPlateInfo templateInfo, SelectionTypes scope) => templateInfo.SelectionType = scope;

        internal static void SaveCustomViewFilterData(TemPlateInfo templateInfo, string parameterName) => templateInfo.SelectedParameters = new List<string> { parameterName };

        internal static void SaveUICategoryTagSelection(TemPlateInfo templateInfo, string condition) => templateInfo.FilterConidtion = condition;

        internal static void SaveHealingFilterData(TemPlateInfo templateInfo, string value) => templateInfo.FilterValue = value;

        internal static void SaveTaggedFilterData(TemPlateInfo templateInfo, List<long> categoryIds) => templateInfo.SelectedCategories = categoryIds;

        internal static string Serialize(TemPlateInfo templateInfo) => ProfileUtility.GetProfileData(templateInfo);
    }
}
