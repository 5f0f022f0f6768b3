/*
 * Holds one process-wide XAML ResourceDictionary of translated strings. Init picks an embedded
 * byte resource by language code and parses it with XamlReader. InitOnce guards the first load
 * with a lock and a flag, while Init can be called again to switch languages.
 * ReplaceLanguageDictionary puts the loaded dictionary into a merged-dictionary collection in
 * place of the English one. GetLocalizedString reads keys from it.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using AlneNex.Licensing.Internal;

namespace AlneNex.Licensing.Language;

/// <summary>
/// A localization provider, which is meant to be integrated into an application.
/// It allows applications to provide a language, which is used to determine what translated resources are returned for a given key.
/// The keys should be the same as the resource key name in the translation (XAML) resource file(s).
/// </summary>
public static class LocalizationProvider
{
    private static readonly object _lockInitObject = new();

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    private static string _languageCode;

    internal static ResourceDictionary LanguageDictionary
    {
        get => _languageDictionary;
        set => _languageDictionary = value;
    }

    internal static string LanguageName;

    private static ResourceDictionary _languageDictionary;
    private static bool _isInitialized;

    /// <summary>
    /// After the first call, later calls are ignored even if they pass another code. A null code
    /// reaches Init, which turns it into en-US.
    /// </summary>
    public static void InitOnce(string? languageCode = null)
    {
        lock (_lockInitObject)
        {
            if (_isInitialized)
            {
                return;
            }

            Init(languageCode);
            _isInitialized = true;
        }
    }

    public static void Init(string languageCode = "en-US")
    {
        if (string.IsNullOrEmpty(languageCode))
        {
            languageCode = "en-US";
        }

        _languageCode = languageCode;
        // Matching in GetDictionaryStream is exact and case-sensitive, so both "de-DE" and "es-es"
        // load the English bytes.
        using var bitmap = new MemoryStream(GetDictionaryStream(_languageCode)!);
        // The property is assigned only after parsing succeeds, so a parse that throws leaves the
        // previous dictionary in place.
        LanguageDictionary = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(bitmap);
    }

    private static byte[] GetDictionaryStream(string languageCode) => languageCode switch
    {
        "es-ES" => LanguageResources.AlneNexLangesES,
        "fr-FR" => LanguageResources.AlneNexLangfrFR,
        "pt-PT" => LanguageResources.AlneNexLangptPT,
        "zh-Hans" => LanguageResources.AlneNexLangzhHans,
        _ => LanguageResources.AlneNexLangenUS
    };

    internal static void ReplaceLanguageDictionary(Collection<ResourceDictionary> mergedDictionaries)
    {
        // The English dictionary is found by its Source text. Only the first match is removed; if
        // none matches, the loaded dictionary is simply appended.
        var langResourceDictionary = mergedDictionaries.FirstOrDefault(d =>
            d.Source != null &&
            d.Source.ToString().Contains("AlneNexLang.en-US.xaml"));
        if (langResourceDictionary is not null)
        {
            var index = mergedDictionaries.IndexOf(langResourceDictionary);
            if (index >= 0)
            {
                mergedDictionaries.RemoveAt(index);
            }
        }

        // It is added last, so its keys take precedence over same-named keys in earlier merged
        // dictionaries.
        mergedDictionaries.Add(LanguageDictionary);
    }

    internal static string GetLocalizedString(string resourceName, string defaultValue)
    {
        try
        {
            // Before any Init, the dictionary is null and this throws, so the catch returns the
            // fallback. A missing key yields null and also falls back.
            var value = LanguageDictionary[resourceName];
            return value?.ToString() ?? defaultValue;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }
}
