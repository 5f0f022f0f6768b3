/*
 * Looks up the text stored under a key, returning empty text or a caller-given default when the
 * lookup fails.
 */
using App.Metadata;

namespace AlneNex.One.LanDict.LanguageDictionary;

public static class ResourceUtility
{
    public static string GetResourceByKey(string key)
    {
        // A null CultureProvider.CurrentDictionary() result, a false KeyCheck.ContainsKey check, or a null lookup or read
        // result all give empty text.
        if (CultureProvider.CurrentDictionary() is { } resourceDictionary && KeyCheck.ContainsKey(resourceDictionary, key))
            return (KeyLocator.GetEntry(CultureProvider.CurrentDictionary(), key) is { } value ? ValueReader.ToText(value) : null)
                   ?? string.Empty;

        return string.Empty;
    }

    public static string GetResourceByKey(string key, string defaultValue)
    {
        // Same steps as above, but every failure gives defaultValue.
        if (CultureProvider.CurrentDictionary() is { } resourceDictionary && KeyCheck.ContainsKey(resourceDictionary, key))
            return (KeyLocator.GetEntry(CultureProvider.CurrentDictionary(), key) is { } value ? ValueReader.ToText(value) : null) ??
                   defaultValue;

        return defaultValue;
    }
}
