/*
 * What an AlneNex window shows of its plugin: the licence state of the add-in, the plugin name with
 * the add-in's version for its title, and the version of the shared library; and whether the host
 * session has interface languages to offer (translation files installed) for the window's
 * language selector.
 */
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using AlneNex.Licensing;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Utils.CommonUtils
{
    public static class WindowExtensions
    {
        public static bool IsLicenseValid(this AlneNexWindow window)
        {
            return LicenseChecker.IsLicenseValid(AlneNexApplication.PluginName);
        }

        public static string GetVersion(this AlneNexWindow window)
        {
            return window.PluginName + " " + AlneNexApplication.Version;
        }

        public static string GetCommonsVersion(this AlneNexWindow window)
        {
            return AlneNexApplication.Version;
        }

        public static bool IsCountriesAvailable(this UIApplication application)
        {
            return application != null && Directory.Exists(LangValueManager.ResourcesFolder)
                && Directory.EnumerateFiles(LangValueManager.ResourcesFolder, "AlneNexLang.*.xaml").Any();
        }
    }
}
