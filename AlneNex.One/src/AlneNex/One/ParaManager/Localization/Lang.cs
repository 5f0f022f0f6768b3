/*
 * The text the transfer view shows when elements cannot be picked in the active view, under the
 * name it reads it by: handed out from the parameter tool's language dictionary. A text can be
 * shown in a message box.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.LanDict.Language
{
    public static class Lang
    {
        public static LangText SelectingNIsClosedActiveView => new LangText(LangDictPM.PleaseChangeScheduleViewAbleToSelect);
    }

    public sealed class LangText
    {
        private readonly string _text;

        public LangText(string text)
        {
            _text = text;
        }

        /// <summary>The text in the current language.</summary>
        public string Translate() => _text;

        /// <summary>Shows the text in a message box.</summary>
        public void ShowMessage() => global::Support.AlertService.ShowNoSelectionMessage(_text);
    }
}
