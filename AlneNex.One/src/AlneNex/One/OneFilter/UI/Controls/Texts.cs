/*
 * Messages of the Rules & Sets tab's profiles (written from its calls) that no language file
 * holds; each yields its own name.
 */
namespace AlneNex.One.OneFilter.UI.Controls
{
    internal static class Texts
    {
        internal static string CATEGORY_X_DOES_NOT_EXIST_IN_THE_CURRENT_DOCUMENT_HENCE_SKIPPING_THE_CATEGORY => nameof(CATEGORY_X_DOES_NOT_EXIST_IN_THE_CURRENT_DOCUMENT_HENCE_SKIPPING_THE_CATEGORY);

        internal static string CATEGORY_PARAMETER_X_IN_FILTERSET_WILL_BE_SKIPPED => nameof(CATEGORY_PARAMETER_X_IN_FILTERSET_WILL_BE_SKIPPED);

        internal static string PLEASE_PROVIDE_ATLEAST_ONE_FILTER_CONDITION_TO_ADD_THIS_PROFILE => nameof(PLEASE_PROVIDE_ATLEAST_ONE_FILTER_CONDITION_TO_ADD_THIS_PROFILE);
    }
}
