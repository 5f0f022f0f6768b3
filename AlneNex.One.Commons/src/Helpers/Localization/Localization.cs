/*
 * Loads XAML language resource files from a folder under the common application data directory and
 * keeps them in static ResourceDictionary slots. Initialize drives loading: it creates the folder,
 * can seed a customization file from the English one, then loads one main dictionary found by a
 * file-name search and per-language dictionaries from the All subfolder.
 * UpdateTheLocalMergedDictionary later puts the main dictionary into a window's merged
 * dictionaries, but only when loading succeeded, and GetLanguageCode derives a culture name from
 * the same search. Both load methods catch their exceptions and pass them to ErrorHandler.
 */
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace AlneNex.One.Commons.Helpers.Localization
{
    public static class Localization
    {
        /// <summary>
        /// Changing ProductName moves every derived path, since ResourcesPath and resourcesPathAll
        /// are recomputed on each read, so set it before Initialize.
        /// </summary>
        static string _productName = "AlneNex.One";
        /// <summary>
        /// Name of the product.
        /// (AlneNex.One, ProSheets, ProView, etc.)
        /// </summary>
        public static string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        public static string ResourcesFolder;

        static string resourcesPath;
        /// <summary>
        /// On Windows this is typically C:\ProgramData\AlneNex.One\LangResources with the default
        /// product name.
        /// </summary>
        public static string ResourcesPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName, "LangResources");
        /// <summary>
        /// Holds the per-language files read by LoadSubLanguageDictionary; it is not created here,
        /// and a missing folder simply skips that step.
        /// </summary>
        static string resourcesPathAll => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName, "LangResources", "All");

        /// <summary>
        /// Set when the main file could not be found or loaded; nothing in this class clears it,
        /// and while it is true the merged-dictionary update does nothing.
        /// </summary>
        static bool _isResourceFileMissing;

        public static string PreffixFileName;

        public static string SuffixFileName;

        public static string EnglishResourceFile;

        public static bool IsResourceFileMissing
        {
            get { return _isResourceFileMissing; }
            set { _isResourceFileMissing = value; }
        }

        static ResourceDictionary _languageDictionary = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionary
        {
            get { return _languageDictionary; }
            set { _languageDictionary = value; }
        }

        static ResourceDictionary _languageDictionaryEN = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionaryEN
        {
            get { return _languageDictionaryEN; }
            set { _languageDictionaryEN = value; }
        }

        static ResourceDictionary _languageDictionaryES = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionaryES
        {
            get { return _languageDictionaryES; }
            set { _languageDictionaryES = value; }
        }

        static ResourceDictionary _languageDictionaryPT = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionaryPT
        {
            get { return _languageDictionaryPT; }
            set { _languageDictionaryPT = value; }
        }

        static ResourceDictionary _languageDictionaryFR = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionaryFR
        {
            get { return _languageDictionaryFR; }
            set { _languageDictionaryFR = value; }
        }

        static ResourceDictionary _languageDictionaryZH = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionaryZH
        {
            get { return _languageDictionaryZH; }
            set { _languageDictionaryZH = value; }
        }

        static ResourceDictionary _languageDictionaryDE = new ResourceDictionary();
        public static ResourceDictionary LanguageDictionaryDE
        {
            get { return _languageDictionaryDE; }
            set { _languageDictionaryDE = value; }
        }

        public static void Initialize(string resourceFile = "")
        {
            //local folder for the customization
            if (!Directory.Exists(ResourcesPath))
            {
                // Creating LangResources also creates the product folder above it, which
                // GetResourceFilePath searches; GetFiles on a missing folder would throw.
                var di = Directory.CreateDirectory(ResourcesPath);
            }

            string eng = System.IO.Path.Combine(ResourcesPath, "AlneNexLang.en-US.xaml");
            // Seeds resourceFile from the English file only when a target is named, the source
            // exists and the target is absent, so an existing customized file is never overwritten
            // and File.Copy never meets an existing target.
            if (!string.IsNullOrEmpty(resourceFile) && File.Exists(eng) && !File.Exists(resourceFile))
            {
                File.Copy(eng, resourceFile);
            }

            LoadLanguageDictionary();
            LoadSubLanguageDictionary();
        }

        private static void LoadLanguageDictionary(string filePath = "")
        {
            try
            {
                var resourceFilePath = !string.IsNullOrEmpty(filePath) ? filePath : GetResourceFilePath();
                if (string.IsNullOrEmpty(resourceFilePath))
                {
                    // No file found: flag it and keep the current LanguageDictionary unchanged.
                    IsResourceFileMissing = true; return;
                }

                // A file whose XAML root is not a ResourceDictionary fails the cast inside this
                // block and ends in the catch below.
                using (var fileStream = new FileStream(resourceFilePath, FileMode.Open, FileAccess.Read))
                {
                    //deserialize the object to xaml
                    LanguageDictionary = (ResourceDictionary)XamlReader.Load(fileStream);
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure also counts as missing and leaves the previous
                // dictionary in place.
                IsResourceFileMissing = true;
                new ErrorHandler().HandleException(ex);
            }
        }

        /// <summary>
        /// Removes the first merged dictionary whose Source is exactly AlneNexLang.en-US.xaml and
        /// appends the loaded one at the end, where WPF looks first among merged dictionaries, so
        /// its keys win over earlier entries. A Source such as
        /// /Lib;component/AlneNexLang.en-US.xaml does not equal that string and stays, while the
        /// loaded dictionary is still appended.
        /// </summary>
        public static void UpdateTheLocalMergedDictionary(Collection<ResourceDictionary> inputMergedDictionary)
        {
            // ResourceDictionarys we want to replace
            if (!IsResourceFileMissing)
            {
                var itemToReplace = inputMergedDictionary.FirstOrDefault(d =>
                    d.Source != null &&
                    d.Source.ToString() == "AlneNexLang.en-US.xaml");
                if (itemToReplace != null)
                {
                    int index = inputMergedDictionary.IndexOf(itemToReplace);
                    if (index >= 0)
                    {
                        inputMergedDictionary.RemoveAt(index);
                    }
                }
                inputMergedDictionary.Add(LanguageDictionary);
            }
        }

        /// <summary>
        /// Searches the product folder, the parent of LangResources, and all its subfolders
        /// including All, for the first *.xaml whose name starts with AlneNexLang. in any case;
        /// returns null when none match. With several matches the result depends on the order
        /// GetFiles enumerates them.
        /// </summary>
        static string GetResourceFilePath()
        {
            var xamlDir = new DirectoryInfo(ResourcesPath).Parent;
            var fileNames = xamlDir.GetFiles("*.xaml", SearchOption.AllDirectories);
            var languageFile = fileNames.FirstOrDefault(fi => fi.Name.StartsWith("AlneNexLang.", StringComparison.InvariantCultureIgnoreCase));
            return (languageFile != null) ? languageFile.FullName : null;
        }

        /// <summary>
        /// Assigns each AlneNexLang.*.xaml directly inside All to a slot by the text after the
        /// prefix: AlneNexLang.pt-PT.xaml fills LanguageDictionaryPT and AlneNexLang.Hans.xaml
        /// fills LanguageDictionaryZH. The switch is case-sensitive while the name filter is not,
        /// so AlneNexLang.ES.xaml is read but ignored, as is an unlisted suffix such as zh-Hans.
        /// </summary>
        static void LoadSubLanguageDictionary()
        {
            try
            {
                if (!Directory.Exists(resourcesPathAll)) return;
                List<FileInfo> userMadeFiles = new DirectoryInfo(resourcesPathAll)
                    .GetFiles("*.xaml", SearchOption.TopDirectoryOnly)
                    .Where(x => x.Name.StartsWith("AlneNexLang.", StringComparison.InvariantCultureIgnoreCase))
                    .ToList();

                // An exception on any file ends the loop in the catch below, so later files stay
                // unloaded while earlier slots keep their new dictionaries.
                for (int i = 0; i < userMadeFiles.Count; i++)
                {
                    string path = userMadeFiles[i].FullName;

                    if (!string.IsNullOrEmpty(path))
                    {
                        //deserialize the object to xaml
                        using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            var dictionary = (ResourceDictionary)XamlReader.Load(fileStream);
                            switch (Path.GetFileNameWithoutExtension(path).Substring("AlneNexLang.".Length))
                            {
                                #region Other languages files
                                case "es":
                                    LanguageDictionaryES = dictionary;
                                    break;
                                case "pt-PT":
                                    LanguageDictionaryPT = dictionary;
                                    break;
                                case "fr":
                                    LanguageDictionaryFR = dictionary;
                                    break;
                                case "Hans":
                                    LanguageDictionaryZH = dictionary;
                                    break;
                                case "de":
                                    LanguageDictionaryDE = dictionary;
                                    break;
                                #endregion

                                #region English files

                                case "en":
                                    LanguageDictionaryEN = dictionary;
                                    break;
                                #endregion
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new ErrorHandler().HandleException(ex);
            }
        }

        /// <summary>
        /// Takes the part of the found file name between the prefix and the first hyphen and maps
        /// it to a culture name: AlneNexLang.pt-PT.xaml gives pt then pt-PT,
        /// AlneNexLang.zh-Hans.xaml gives zh then zh-Hans, and no file or an unlisted code gives
        /// en-US.
        /// </summary>
        public static string GetLanguageCode()
        {
            string lang = string.Empty;
            var resourceFilePath = GetResourceFilePath();
            if (string.IsNullOrEmpty(resourceFilePath)) return "en-US";
            var resource = Path.GetFileNameWithoutExtension(resourceFilePath).Substring("AlneNexLang.".Length).Split('-')[0];
            switch (resource)
            {
                case "en":
                    lang = "en-US";
                    break;
                case "es":
                    lang = "es-ES";
                    break;
                case "pt":
                    lang = "pt-PT";
                    break;
                case "fr":
                    lang = "fr-FR";
                    break;
                case "zh":
                    lang = "zh-Hans";
                    break;
                case "de":
                    lang = "de-DE";
                    break;
                default:
                    lang = "en-US";
                    break;
            }
            return lang;
        }
    }
}
