/*
 * Decides whether an imported value equals a key's resource text in any of five fixed cultures, so
 * text written under one of these interface languages still matches under another. The public
 * entry point passes straight to a private comparison that tries each culture in turn.
 */
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.LanguageDictionary
{
    public static class LangImportedValue
    {
        public static bool CheckImportedValue(string value, string resourceKey, ICustomLogger logger = null)
        {
            return CompareValue(value, resourceKey, logger);
        }

        private static bool CompareValue(string value, string resourceKey, ICustomLogger logger)
        {
            // The cultures are tried in the order en-GB, en-US, de-DE, ru-RU, fr-FR, and the first
            // equal text returns true; == compares ordinally and case-sensitively, so "total" does
            // not match "Total".
            try
            {
                //en-GB
                if (value == LangValueManager.GetDictValue(new LanguageDictionary("en-GB"), resourceKey))
                {
                    return true;
                }

                //en-US
                if (value == LangValueManager.GetDictValue(new LanguageDictionary("en-US"), resourceKey))
                {
                    return true;
                }

                //de-DE
                if (value == LangValueManager.GetDictValue(new LanguageDictionary("de-DE"), resourceKey))
                {
                    return true;
                }

                //ru-RU
                if (value == LangValueManager.GetDictValue(new LanguageDictionary("ru-RU"), resourceKey))
                {
                    return true;
                }
                //fr-FR
                if (value == LangValueManager.GetDictValue(new LanguageDictionary("fr-FR"), resourceKey))
                {
                    return true;
                }

            }
            catch (System.Exception ex)
            {
                // Any exception ends the search at the culture that failed, so the later cultures
                // are never tried and false is returned; with no logger passed, the ?. calls skip
                // logging.
                logger?.Warning($"Error occurred while reading value for Resource Key {resourceKey}.");
                logger?.Debug(ex);
            }
            return false;
        }
    }
}
