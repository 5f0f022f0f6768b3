/*
 * Texts of the Rules & Sets tab (written from its calls): the isolate menu headers and the empty
 * selection message come from the shared dictionary; the others no language file holds, so each
 * yields its own name.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.OneFilter.UI.Controls
{
    internal static class ControlTexts
    {
        internal static string ISOLATE => LangDictCommon.IsolateHighlightedElements;

        internal static string RESET_ISOLATE => LangDictCommon.UnisolateHighlightedElements;

        internal static string NO_ELEMENTS_SELECTED => LangDictCommon.NoElementsSelected;

        internal static string NO_ELEMENTS_SELECTED_TO_SAVE => nameof(NO_ELEMENTS_SELECTED_TO_SAVE);

        internal static string SELECTED_INSTANCES_OF_TOTAL => nameof(SELECTED_INSTANCES_OF_TOTAL);

        internal static string ELEMENTS => nameof(ELEMENTS);

        internal static string NO_ELEMENTS_EXIST_TO_HIGHLIGHT_1 => nameof(NO_ELEMENTS_EXIST_TO_HIGHLIGHT_1);
    }
}
