/*
 * Provides the view-alignment messages, each read from a fixed "VL-" key through
 * LangValueManager.GetDictValue at every access. No getter catches exceptions or carries an
 * English fallback, so a failing lookup surfaces in the code that reads the property. The class
 * has no state and no order of reads.
 */
namespace AlneNex.One.LanguageDictionary
{
    public static class LangDictVL
    {
        /// <summary>
        /// Success text; the remaining keys cover scope box problems, view alignment, title
        /// alignment, progress and node types.
        /// </summary>
        public static string ViewAlignedSuccessfully
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-ViewAlignedSuccessfully");
            }
        }

        /// <summary>
        /// Five ScopeBox keys cover an invalid reference, a read-only box, an unset box, a box that
        /// does not apply, and a general exception; each is its own resource entry.
        /// </summary>
        public static string ScopeBoxInvalidReference
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-ScopeBoxInvalidReference");
            }
        }

        public static string ScopeBoxReadonly
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-ScopeBoxReadonly");
            }
        }

        public static string ScopeBoxNotSet
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-ScopeBoxNotSet");
            }
        }

        public static string ScopeBoxNotApplicable
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-ScopeBoxNotApplicable");
            }
        }

        public static string ScopeBoxException
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-ScopeBoxException");
            }
        }

        public static string AlignViewException
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AlignViewException");
            }
        }

        /// <summary>
        /// Title alignment has its own invalid-reference, exception and not-applicable texts,
        /// matching the ScopeBox set except for the read-only and not-set entries.
        /// </summary>
        public static string AlignTitleInvalidReference
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AlignTitleInvalidReference");
            }
        }

        public static string AlignTitleException
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AlignTitleException");
            }
        }

        public static string AlignTitleNotApplicable
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AlignTitleNotApplicable");
            }
        }

        public static string AlignByCoordsNotSupported2018
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AlignByCoordsNotSupported2018");
            }
        }

        public static string AlignByViewportDueToMismatch
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AlignByViewportDueToMismatch");
            }
        }

        /// <summary>
        /// Progress text for the alignment run, read like the other keys with no fallback.
        /// </summary>
        public static string AligningViews
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-AligningViews");
            }
        }

        public static string UnsupportedNodeType
        {
            get
            {
                return AlneNex.One.LanguageDictionary.LangValueManager.GetDictValue("VL-UnsupportedNodeType");
            }
        }
    }
}
