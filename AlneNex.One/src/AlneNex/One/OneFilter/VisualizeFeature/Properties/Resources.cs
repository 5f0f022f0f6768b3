/*
 * The colour tab's texts (written from its callers), whose texts no file holds: each gives its own
 * name, as ALang does; GetString gives back the key it is asked for.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public static class Resources
    {
        public static string ActiveViewOption => nameof(ActiveViewOption);
        public static string EmptyCollectionIsolateError => nameof(EmptyCollectionIsolateError);
        public static string EntireProjectOption => nameof(EntireProjectOption);
        public static string IsolateErrorMsg => nameof(IsolateErrorMsg);
        public static string IsolateMenuItem => nameof(IsolateMenuItem);
        public static string NoElementWithCatMessage => nameof(NoElementWithCatMessage);
        public static string NothingSelectedToApplyColorError => nameof(NothingSelectedToApplyColorError);
        public static string OtherTabsOption => nameof(OtherTabsOption);
        public static string ProfileCategoryNotFound => nameof(ProfileCategoryNotFound);
        public static string ProfileElementNotFound => nameof(ProfileElementNotFound);
        public static string ProfileGroupNotFound => nameof(ProfileGroupNotFound);
        public static string ProfileParameterNotFound => nameof(ProfileParameterNotFound);
        public static string ProfileReportTitleSuffix => nameof(ProfileReportTitleSuffix);
        public static string ProfileViewMismatchMessage => nameof(ProfileViewMismatchMessage);
        public static string ProfileViewNotFound => nameof(ProfileViewNotFound);
        public static string ProfileViewSuffix => nameof(ProfileViewSuffix);
        public static string ResetIsolateMenuItem => nameof(ResetIsolateMenuItem);
        public static string SelectedElementsOption => nameof(SelectedElementsOption);
        public static string StatusCountFormat => nameof(StatusCountFormat);
        public static string UnsupportedOneFilterElements => nameof(UnsupportedOneFilterElements);

        public static string GetString(string name) => name;
    }
}
