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
        // A null CultureProvider.fb() result, a false ItemCache.ep check, or a null lookup or read
        // result all give empty text.
        if (CultureProvider.fb() is { } resourceDictionary && ItemCache.ep(resourceDictionary, key))
            return (KeyLocator.fh(CultureProvider.fb(), key) is { } value ? ValueReader.eg(value) : null)
                   ?? string.Empty;

        return string.Empty;
    }

    public static string GetResourceByKey(string key, string defaultValue)
    {
        // Same steps as above, but every failure gives defaultValue.
        if (CultureProvider.fb() is { } resourceDictionary && ItemCache.ep(resourceDictionary, key))
            return (KeyLocator.fh(CultureProvider.fb(), key) is { } value ? ValueReader.eg(value) : null) ??
                   defaultValue;

        return defaultValue;
    }
}
