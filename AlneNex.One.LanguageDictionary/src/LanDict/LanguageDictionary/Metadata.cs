/*
 * The lookup steps the text holders call: the current language dictionary (CultureProvider), a
 * key's presence in it (KeyCheck), its entry (KeyLocator, which throws for a missing key), the
 * entry's text (ValueReader), and the key-only (TextResources) and key-with-default (ResourceWithDefault,
 * TextWithDefault) lookups, which are ResourceUtility's.
 */
using AlneNex.One.LanDict.LanguageDictionary;
using Dictionary = AlneNex.One.LanguageDictionary.LanguageDictionary;
using Manager = AlneNex.One.LanguageDictionary.LangValueManager;

namespace App.Metadata
{
    public static class CultureProvider
    {
        public static Dictionary CurrentDictionary() => Manager.Current;
        public static Dictionary GetCulture() => Manager.Current;
        public static Dictionary GetCurrent() => Manager.Current;
    }

    public static class KeyCheck
    {
        public static bool ContainsKey(Dictionary dictionary, string key) => dictionary.ContainsKey(key);
    }

    public static class KeyLocator
    {
        public static object GetEntry(Dictionary dictionary, string key) => dictionary[key];
        public static object GKeyString(Dictionary dictionary, string key) => dictionary[key];
        public static object Locate(Dictionary dictionary, string key) => dictionary[key];
    }

    public static class ValueReader
    {
        public static string ToText(object value) => value?.ToString();
        public static string GetValue(object value) => value?.ToString();
        public static string Read(object value) => value?.ToString();
    }

    public static class TextResources
    {
        public static string GetResourceByKey(string key) => ResourceUtility.GetResourceByKey(key);
        public static string Get(string key) => ResourceUtility.GetResourceByKey(key);
        public static string GetText(string key) => ResourceUtility.GetResourceByKey(key);
    }

    public static class ResourceWithDefault
    {
        public static string GetTextOrDefault(string key, string defaultValue) => ResourceUtility.GetResourceByKey(key, defaultValue);
        public static string GetValue(string key, string defaultValue) => ResourceUtility.GetResourceByKey(key, defaultValue);
        public static string GetResourceByKey(string key, string defaultValue) => ResourceUtility.GetResourceByKey(key, defaultValue);
    }

    public static class TextWithDefault
    {
        public static string GetResourceByKey(string key, string defaultValue) => ResourceUtility.GetResourceByKey(key, defaultValue);
    }
}
