/*
 * The add-in's application class: the loader creates it (its full name is the loader's
 * IsolatedApplicationFullClassName) and hands it Revit's start-up and shutdown. After the shared
 * start of AlneNexExternalApplication it keeps the host's UI application, switches to the saved
 * interface language (its texts read from the add-in's own folder when the installed language
 * folder has no en-US file: the add-in ships AlneNexLang.en-US.xaml beside its files), gives OneFilter
 * the category title of Revit's language (its category navigator reads it), starts PointKit's document handlers and point cloud engine, builds the ribbon, whose buttons run the loader's proxy commands, and starts
 * the licensing of the add-in.
 */
using System.IO;
using AlneNex.Licensing;
using AlneNex.One.Commons.AppManagement;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Licensing;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Core
{
    public class AlneNexOneApplication : AlneNexExternalApplication
    {
        public AlneNexOneApplication()
        {
            PluginName = "AlneNexOne";
            LocalAppDataFolderName = "AlneNexOne";
        }

        public override void OnStartup()
        {
            base.OnStartup();
            RevitService.CurrentUIApplication = GetUIApplication();
            if (!File.Exists(LanguageDictionary.LanguageDictionary.GetResourceFilePath("en-US")))
                LangValueManager.ResourcesFolder = Path.GetDirectoryName(typeof(AlneNexOneApplication).Assembly.Location);
            AlneNexOptionVM.ApplySavedLanguage(Application.ControlledApplication.Language);
            AlneNex.One.OneFilter.CommonLibrary.RevitLocalization.RevitLocalization.Instance = new(Application.ControlledApplication.Language);
            new AlneNex.One.PointKit.RibbonHandler().Start(Application);
            AlneNexOneRibbon.Build(Application, ExternalCommandHelper.GetLoaderAssemblyPath());
            StartLicensing();
        }

        public override void OnShutdown()
        {
            base.OnShutdown();
            AlneNex.One.PointKit.RibbonHandler.UnregisterPointCloudEngine();
            AlneNex.One.PointKit.RibbonHandler.CleanTempDirectory();
        }

        /// <summary>
        /// The add-in's licence (one for all its tools, under the plugin name), which every tool's
        /// command and window asks before its work; its sign-in window is the Commons MainWindow.
        /// </summary>
        private void StartLicensing()
        {
            LibAppManager.IsUnauthorizedActionsExist = true;
            Startup.Initialize<MainWindow>(PluginName, PluginName, AlneNexApplication.Version, AlneNexApplication.RevitVersionNumber,
                loggerService: new LoggerService(), userHostName: AddinHelper.UserName, languageCode: LangValueManager.CurrentCulture);
        }
    }
}
