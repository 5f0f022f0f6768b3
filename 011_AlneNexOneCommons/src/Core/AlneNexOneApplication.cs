/*
 * The add-in's application class: the loader creates it (its full name is the loader's
 * IsolatedApplicationFullClassName) and hands it Revit's start-up and shutdown. After the shared
 * start of AlneNexExternalApplication it switches to the saved interface language and builds the
 * ribbon, whose buttons run the loader's proxy commands.
 */
using AlneNex.One.Commons.ViewModels;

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
            AlneNexOptionVM.ApplySavedLanguage(Application.ControlledApplication.Language);
            AlneNexOneRibbon.Build(Application, ExternalCommandHelper.GetLoaderAssemblyPath());
        }
    }
}
