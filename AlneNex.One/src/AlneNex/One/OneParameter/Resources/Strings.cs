/*
 * Texts of the parameter tool's messages, filters and status line, read from Strings.resx.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.OneParameter
{
    internal static class Strings
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("AlneNex.One.OneParameter.Strings", typeof(Strings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string All_Categories => ResourceManager.GetString(nameof(All_Categories), Culture);

        internal static string All_Parameters => ResourceManager.GetString(nameof(All_Parameters), Culture);

        internal static string Instance_Parameters => ResourceManager.GetString(nameof(Instance_Parameters), Culture);

        internal static string Type_Parameters => ResourceManager.GetString(nameof(Type_Parameters), Culture);

        internal static string ClearParameterValue => ResourceManager.GetString(nameof(ClearParameterValue), Culture);

        internal static string DoYouWantToContinue => ResourceManager.GetString(nameof(DoYouWantToContinue), Culture);

        internal static string FindBoxIsEmpty => ResourceManager.GetString(nameof(FindBoxIsEmpty), Culture);

        internal static string PrefixSuffixAreEmpty => ResourceManager.GetString(nameof(PrefixSuffixAreEmpty), Culture);

        internal static string ReplaceParameterCmdNoSearchParameter => ResourceManager.GetString(nameof(ReplaceParameterCmdNoSearchParameter), Culture);

        internal static string ReplaceParameterCmdSearchOrValue => ResourceManager.GetString(nameof(ReplaceParameterCmdSearchOrValue), Culture);

        internal static string ReplaceParameterCmdSelectParameter => ResourceManager.GetString(nameof(ReplaceParameterCmdSelectParameter), Culture);

        internal static string SearchMatchingMsg => ResourceManager.GetString(nameof(SearchMatchingMsg), Culture);
    }
}
